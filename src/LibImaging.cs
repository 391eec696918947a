using System;
using System.Drawing;
namespace Library
{
	public class Imaging
	{
		/// <summary>
		/// A new bitmap of the ink in b alone: pixels of the paper colour and transparent ones
		/// become transparent. It is cut to the ink, then widened or heightened to ratio
		/// (width:height), with the ink centred across and its middle at middle of the height
		/// from the top. Throws where b has no ink.
		/// </summary>
		public static Bitmap Signature(Bitmap b,Color paper,float ratio,float middle)
		{
			int l = b.Width;
			int t = b.Height;
			int r = -1;
			int d = -1;
			for (int y=0;y<b.Height;y++)
				for (int x=0;x<b.Width;x++)
					if (IsInk(b.GetPixel(x,y),paper))
					{
						l = Math.Min(l,x);
						t = Math.Min(t,y);
						r = Math.Max(r,x);
						d = Math.Max(d,y);
					}
			if (r < 0)
				throw(new Exception("The signature has no ink"));
			int w = r - l + 1;
			int h = d - t + 1;
			int xs = Math.Max(w,(int)Math.Ceiling(h * ratio));
			int ys = Math.Max(h,(int)Math.Ceiling(w / ratio));
			int xp = (xs - w) / 2;
			int yp = Math.Min(Math.Max((int)(ys * middle - h / 2.0F),0),ys - h);
			Bitmap a = new Bitmap(xs,ys);
			for (int y=0;y<h;y++)
				for (int x=0;x<w;x++)
				{
					Color c = b.GetPixel(l + x,t + y);
					if (IsInk(c,paper))
						a.SetPixel(xp + x,yp + y,c);
				}
			return(a);
		}
		private static bool IsInk(Color c,Color paper)
		{
			return((c.A != 0) && (c.ToArgb() != paper.ToArgb()));
		}
	}
}
