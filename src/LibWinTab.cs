/*
 * Captures pen strokes through the WinTab API of wintab32.dll. The constructor reads the number of
 * devices, then each device's name and axis ranges. Open starts a context on one device and a 20
 * ms timer; each tick pulls queued packets and draws the pen-down segments into TheBitmap, and the
 * owner's Paint handler shows that bitmap in its area. Open, Poll, Clear and Close share the
 * context handle, owner, pen, scale and last point. Clear needs Open first, since it draws into
 * TheBitmap and invalidates Owner.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
namespace Library
{
	public class WinTabDevice
	{
		public string Name;
		public Size Surface;
	}
	public class WinTabList
	{
		/// <summary>
		/// Holds one WinTabDevice per device, in WinTab's order, so an index here is the device
		/// argument of Open.
		/// </summary>
		public ArrayList List = new ArrayList();
	}
	/// <summary>
	/// The library's WinTab client: it lists wintab32's devices, opens a context on one, and polls
	/// its packets, drawing the pen's strokes into TheBitmap.
	/// </summary>
	public class WinTabCapture
	{
		[StructLayout(LayoutKind.Sequential)]
		private struct AXIS
		{
			public int axMin;
			public int axMax;
			public uint axUnits;
			public uint axResolution;
		}
		/// <summary>
		/// Must match the native LOGCONTEXT field by field, since WTInfo fills it and WTOpen reads
		/// it by reference.
		/// </summary>
		[StructLayout(LayoutKind.Sequential,CharSet=CharSet.Ansi)]
		private struct LOGCONTEXT
		{
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=40)]
			public string lcName;
			public uint lcOptions,lcStatus,lcLocks,lcMsgBase,lcDevice,lcPktRate;
			public uint lcPktData,lcPktMode,lcMoveMask,lcBtnDnMask,lcBtnUpMask;
			public int lcInOrgX,lcInOrgY,lcInOrgZ,lcInExtX,lcInExtY,lcInExtZ;
			public int lcOutOrgX,lcOutOrgY,lcOutOrgZ,lcOutExtX,lcOutExtY,lcOutExtZ;
			public uint lcSensX,lcSensY,lcSensZ;
			public int lcSysMode,lcSysOrgX,lcSysOrgY,lcSysExtX,lcSysExtY;
			public uint lcSysSensX,lcSysSensY;
		}
		// The packet of PK_BUTTONS | PK_X | PK_Y, in WinTab's order.
		[StructLayout(LayoutKind.Sequential)]
		private struct PACKET
		{
			/// <summary>
			/// Poll reads bit 0 as the tip being pressed.
			/// </summary>
			public uint pkButtons;
			public int pkX;
			public int pkY;
		}
		private const uint WTI_INTERFACE = 1;
		private const uint IFC_NDEVICES = 4;
		private const uint WTI_DEVICES = 100;
		private const uint DVC_NAME = 1;
		private const uint DVC_X = 12;
		private const uint DVC_Y = 13;
		private const uint WTI_DDCTXS = 400;
		private const uint PK_BUTTONS = 0x40;
		private const uint PK_X = 0x80;
		private const uint PK_Y = 0x100;
		/// <summary>
		/// The WTInfoA overloads differ only in how the answer buffer is marshalled: a size query,
		/// a count, a name, an axis or a context.
		/// </summary>
		[DllImport("wintab32.dll",EntryPoint="WTInfoA")]
		private static extern uint WTInfo(uint c,uint i,IntPtr o);
		[DllImport("wintab32.dll",EntryPoint="WTInfoA")]
		private static extern uint WTInfo(uint c,uint i,ref uint o);
		[DllImport("wintab32.dll",EntryPoint="WTInfoA",CharSet=CharSet.Ansi)]
		private static extern uint WTInfo(uint c,uint i,StringBuilder o);
		[DllImport("wintab32.dll",EntryPoint="WTInfoA")]
		private static extern uint WTInfo(uint c,uint i,ref AXIS o);
		[DllImport("wintab32.dll",EntryPoint="WTInfoA")]
		private static extern uint WTInfo(uint c,uint i,ref LOGCONTEXT o);
		[DllImport("wintab32.dll",EntryPoint="WTOpenA")]
		private static extern IntPtr WTOpen(IntPtr w,ref LOGCONTEXT l,bool enable);
		[DllImport("wintab32.dll")]
		private static extern bool WTClose(IntPtr c);
		[DllImport("wintab32.dll")]
		private static extern int WTPacketsGet(IntPtr c,int n,[Out] PACKET[] p);

		public WinTabList TheList;
		public Bitmap TheBitmap;
		private IntPtr Context;
		private Control Owner;
		private Rectangle Area;
		private float Scale;
		private int Height;
		private Pen ThePen;
		private Color Paper;
		private Timer Poller;
		private bool Down;
		private PointF Last;
		/// <summary>
		/// Reads the devices; throws where WinTab is absent.
		/// </summary>
		public WinTabCapture()
		{
			if (WTInfo(0,0,IntPtr.Zero) == 0)
				throw(new Exception("WinTab is not available"));
			this.TheList = new WinTabList();
			this.Context = IntPtr.Zero;
			uint n = 0;
			WTInfo(WTI_INTERFACE,IFC_NDEVICES,ref n);
			for (uint i=0;i<n;i++)
			{
				StringBuilder s = new StringBuilder(256);
				AXIS x = new AXIS();
				AXIS y = new AXIS();
				WTInfo(WTI_DEVICES+i,DVC_NAME,s);
				WTInfo(WTI_DEVICES+i,DVC_X,ref x);
				WTInfo(WTI_DEVICES+i,DVC_Y,ref y);
				WinTabDevice d = new WinTabDevice();
				d.Name = s.ToString();
				// An axis reported from 0 to 2000 gives a surface width of 2000.
				d.Surface = new Size(x.axMax - x.axMin,y.axMax - y.axMin);
				this.TheList.List.Add(d);
			}
		}
		/// <summary>
		/// Opens a context on device and draws its strokes, in device units times scale, into
		/// TheBitmap, which shows in area of c. WinTab's y runs upwards, the bitmap's downwards.
		/// </summary>
		public void Open(int device,Control c,Rectangle area,float scale,
			int width,Color pen,Color paper)
		{
			this.Close();
			WinTabDevice d = (WinTabDevice)this.TheList.List[device];
			LOGCONTEXT l = new LOGCONTEXT();
			// Starts from the device's default context and asks only for the fields of PACKET; a
			// packet mode of 0 leaves all of them absolute.
			WTInfo(WTI_DDCTXS+(uint)device,0,ref l);
			l.lcPktData = PK_BUTTONS | PK_X | PK_Y;
			l.lcPktMode = 0;
			// Packets go to c's window; reading Handle creates that window if it does not exist
			// yet.
			IntPtr h = WTOpen(c.Handle,ref l,true);
			if (h == IntPtr.Zero)
				throw(new Exception("WinTab context not opened"));
			this.Context = h;
			if (this.TheBitmap != null)
				this.TheBitmap.Dispose();
			// A 2000 by 1000 surface at scale 0.25 gives a 500 by 250 bitmap.
			this.TheBitmap = new Bitmap((int)(d.Surface.Width * scale),
				(int)(d.Surface.Height * scale));
			this.Owner = c;
			this.Area = area;
			this.Scale = scale;
			this.Height = d.Surface.Height;
			this.ThePen = new Pen(pen,width);
			this.Paper = paper;
			this.Down = false;
			this.Clear();
			// Open runs Close first, which removes this handler, so reopening never adds a second
			// one.
			c.Paint += new PaintEventHandler(this.OwnerPaint);
			this.Poller = new Timer();
			this.Poller.Interval = 20;
			this.Poller.Tick += new EventHandler(this.Poll);
			this.Poller.Start();
		}
		public void Clear()
		{
			Graphics g = Graphics.FromImage(this.TheBitmap);
			g.Clear(this.Paper);
			g.Dispose();
			this.Owner.Invalidate(this.Area);
		}
		/// <summary>
		/// Closes the context; does nothing where none is open.
		/// </summary>
		public void Close()
		{
			if (this.Context != IntPtr.Zero)
			{
				this.Poller.Dispose();
				this.Owner.Paint -= new PaintEventHandler(this.OwnerPaint);
				this.ThePen.Dispose();
				WTClose(this.Context);
				this.Context = IntPtr.Zero;
			}
		}
		private void OwnerPaint(object sender,PaintEventArgs e)
		{
			// The bitmap is stretched into Area, so the two sizes need not match.
			e.Graphics.DrawImage(this.TheBitmap,this.Area);
		}
		/// <summary>
		/// Joins each packet with the tip down to the one before it, when that was down too.
		/// </summary>
		private void Poll(object sender,EventArgs e)
		{
			// At most 64 packets are drawn per tick; WTPacketsGet leaves the rest queued for later
			// ticks.
			PACKET[] p = new PACKET[64];
			int n = WTPacketsGet(this.Context,p.Length,p);
			if (n > 0)
			{
				Graphics g = Graphics.FromImage(this.TheBitmap);
				for (int i=0;i<n;i++)
				{
					// With Height 1000 and scale 0.25, a packet at (100,900) lands at (25,25).
					PointF a = new PointF(p[i].pkX * this.Scale,
						(this.Height - p[i].pkY) * this.Scale);
					bool down = ((p[i].pkButtons & 1) != 0);
					// Down and Last outlive the tick, so a stroke carries on across batches; the
					// first packet with the tip down only sets the start point.
					if (down && this.Down)
						g.DrawLine(this.ThePen,this.Last,a);
					this.Down = down;
					this.Last = a;
				}
				g.Dispose();
				this.Owner.Invalidate(this.Area);
			}
		}
	}
}
