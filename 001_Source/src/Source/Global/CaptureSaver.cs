using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using CydaRo;

namespace App.Interop
{
	public static class CaptureSaver
	{
		private static ScreenCaptureFilter lastSaveFilter = ScreenCaptureFilter.Default;
		private static string lastSaveFile = ResourceStrings.sUntitled;

		public static void ShowSaveDialog(Control control, Rectangle rcCapture)
		{
			FileDialog dlg = new SaveFileDialog();
			dlg.FileName = (lastSaveFilter != ScreenCaptureFilter.All) ? Path.GetFileNameWithoutExtension(lastSaveFile) : lastSaveFile;
			dlg.Filter = ResourceStrings.sImageFormats;
			dlg.FilterIndex = (int)lastSaveFilter;
			dlg.DefaultExt = ResourceStrings.sDefaultExt;
			if(dlg.ShowDialog() == DialogResult.OK)
			{
				control.Update();
				int intValue = dlg.FilterIndex;
				if(Enum.IsDefined(typeof(ScreenCaptureFilter), intValue))
					lastSaveFilter = (ScreenCaptureFilter)Enum.ToObject(typeof(ScreenCaptureFilter), intValue);
				else
					lastSaveFilter = ScreenCaptureFilter.Default;
				lastSaveFile = dlg.FileName;
				ImageFormat format = ImageFormat.Bmp;
				switch(lastSaveFilter)
				{
					case ScreenCaptureFilter.Bmp: format = ImageFormat.Bmp; break;
					case ScreenCaptureFilter.Gif: format = ImageFormat.Gif; break;
					case ScreenCaptureFilter.Jpeg: format = ImageFormat.Jpeg; break;
					case ScreenCaptureFilter.Png: format = ImageFormat.Png; break;
					case ScreenCaptureFilter.Tiff: format = ImageFormat.Tiff; break;
					default: format = ImageFormat.Bmp; break;
				}
				CaptureToFile(lastSaveFile, format, rcCapture);
			}
		}

		public static void CaptureToFile(string filename, ImageFormat imageFormat, Rectangle rcCapture)
		{
			Bitmap bitmap = null;
			Graphics graphics = null;
			try
			{
				bitmap = new Bitmap(rcCapture.Width, rcCapture.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
				graphics = Graphics.FromImage(bitmap);
				graphics.CopyFromScreen(rcCapture.X, rcCapture.Y, 0, 0, rcCapture.Size);
				bitmap.Save(filename, imageFormat);
			}
			finally
			{
				if(null != bitmap)
				{
					if(null != graphics)
						graphics.Dispose();
					bitmap.Dispose();
				}
			}
		}
	}
}
