namespace WelsaRio.RenraDex.Plugin
{
	/// <summary>
	/// The format of the shared media
	/// </summary>
    [global::System.Serializable]
    public enum MediaFormat
	{
		/// <summary>
		/// Format is currently unknown, all files default to this
		/// </summary>
		Unknown,

		/// <summary>
		/// This is media that is audio-only (ex. mp3, wma, etc.)
		/// </summary>
		AudioOnly,

		/// <summary>
		/// This is some media that is not any of the other formats
		/// </summary>
		OtherVideo,

		/// <summary>
		/// This is a Windows Media file (ex. wmv, wmx, avi, etc.)
		/// </summary>
		WindowsMediaVideo,

		/// <summary>
		/// This is Flash Media
		/// </summary>
		FlashDirect,

		/// <summary>
		/// This is Silverlight Media
		/// </summary>
		SilverlightDirect,

		/// <summary>
		/// This is HTML5 video.
		/// </summary>
		HTML5,
	}

    /// <summary>
    /// Members take sequential values, Low = 0 through Max = 3, so declaration order sets their
    /// numeric order.
    /// </summary>
    public enum Quality
    {
        Low, Medium, High, Max
    }
}
