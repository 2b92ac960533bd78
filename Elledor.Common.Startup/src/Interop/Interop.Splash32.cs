/*
 * Pushes a splash form's background image, with the form's message drawn onto a copy of it, into a
 * layered window through GDI and UpdateLayeredWindow. UpdateSplash gets a screen device context,
 * builds a memory device context holding a GDI bitmap made from that copy, and hands both to
 * UpdateLayeredWindow at the form's current location. The form's window must already be layered,
 * which SplashForm arranges through its CreateParams. Each handle acquired is released in the
 * finally block in reverse order, including after the early returns.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Elledor.Common.Startup.Interop
{
    internal static class Imports
    {
        // Win32 Constants
        public const int WS_EX_LAYERED = 0x00080000;
        public const int WM_NCHITTEST = 0x0084;
        public const int HTCLIENT = 0x0001;
        public const int HTCAPTION = 0x0002;

        // Enums
        private enum ULW
        {
            ColorKey = 0x00000001,
            Alpha = 0x00000002,
            Opaque = 0x00000004
        }

        private enum AC_SRC : byte
        {
            Over = 0x00,
            Alpha = 0x01
        }

        // Structs
        private struct BLENDFUNCTION
        {
            public byte BlendOp;
            public byte BlendFlags;
            public byte SourceConstantAlpha;
            public byte AlphaFormat;
        }

        // Win32 Methods
        [DllImport("gdi32.dll")]
        private static extern IntPtr CreateCompatibleDC([In] IntPtr hdc);

        [DllImport("gdi32.dll", SetLastError = true)]
        private static extern bool DeleteDC([In] IntPtr hdc);

        [DllImport("gdi32.dll", SetLastError = true)]
        private static extern bool DeleteObject([In] IntPtr hObject);
        
        [DllImport("user32.dll")]
        private static extern IntPtr GetDC([In] IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern  bool ReleaseDC([In] IntPtr hWnd, [In] IntPtr hDC);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool UpdateLayeredWindow([In] IntPtr hWnd, [In] IntPtr hdcDst, [In] ref Point pptDst, [In] ref Size pSize, [In] IntPtr hdcSrc, [In] ref Point pptSrc, [In] int crKey, [In] ref BLENDFUNCTION pBlend, [In] int dwFlags);

        [DllImport("gdi32.dll")]
        private static extern IntPtr SelectObject([In] IntPtr hdc, [In] IntPtr hGdiObj);
        
        public static void UpdateSplash(SplashForm f)
        {
            IntPtr hdcScreen = GetDC(IntPtr.Zero);
            if (hdcScreen == IntPtr.Zero)
                return;

            IntPtr hdcMemory = IntPtr.Zero;
            IntPtr hBitmap = IntPtr.Zero;
            IntPtr hOld = IntPtr.Zero;
            Bitmap bmp = null;

            try
            {
                // Works on a copy so the text never lands on the form's own BackgroundImage, and
                // draws the message before conversion so it is part of the pixels pushed to the
                // window.
                bmp = new Bitmap(f.BackgroundImage);
                f.DrawMessage(bmp);

                hdcMemory = CreateCompatibleDC(hdcScreen);
                // Test whether or not the handle was created
                if (hdcMemory == IntPtr.Zero)
                    return;

                // The GDI bitmap handle created here is owned by this method and deleted in the
                // finally block.
                hBitmap = bmp.GetHbitmap(Color.FromArgb(0));
                // Test whether or not the handle was created
                if (hBitmap == IntPtr.Zero)
                    return;

                // The previously selected object is kept so it can be put back before the bitmap
                // is deleted and the memory DC freed.
                hOld = SelectObject(hdcMemory, hBitmap);

                BLENDFUNCTION blend = new BLENDFUNCTION();
                blend.BlendOp = (byte)AC_SRC.Over;
                blend.BlendFlags = 0;
                // 255 adds no fading of its own, and setting AlphaFormat to the alpha flag makes
                // Windows use the bitmap's per-pixel alpha channel.
                blend.SourceConstantAlpha = 255;
                blend.AlphaFormat = (byte)AC_SRC.Alpha;

                // The window keeps its current position, takes the bitmap's size, and is filled
                // from the bitmap's top-left corner.
                Point ptDst = f.Location;
                Point ptSrc = new Point(0, 0);
                Size sz = bmp.Size;

                // Set alpha = 255
                UpdateLayeredWindow(f.Handle, hdcScreen, ref ptDst, ref sz, hdcMemory,
                    ref ptSrc, 0, ref blend, (int)ULW.Alpha);
            }
            finally
            {
                // The bitmap is deselected before it is deleted, since GDI does not delete a
                // bitmap that is still selected into a DC.
                if (hOld != IntPtr.Zero)
                    SelectObject(hdcMemory, hOld);

                if (hBitmap != IntPtr.Zero)
                    DeleteObject(hBitmap);

                if (hdcMemory != IntPtr.Zero)
                    DeleteDC(hdcMemory);

                ReleaseDC(IntPtr.Zero, hdcScreen);

                bmp.Dispose();
            }
        }
    }
}
