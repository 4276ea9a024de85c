namespace App.Interop
{
	/// <summary>
	/// The image formats of the screen capture save dialog, by filter index (see ResourceStrings.sImageFormats).
	/// </summary>
	public enum ScreenCaptureFilter
	{
		Bmp = 1,
		Gif = 2,
		Jpeg = 3,
		Png = 4,
		Tiff = 5,
		All = 6,
		Default = Bmp,
	}
}
