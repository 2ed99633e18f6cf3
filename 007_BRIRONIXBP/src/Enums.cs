namespace BRIRONIX.BP {
	public enum UserConfigType {All, FaxSetting, General, Permission, SendMessage};

	public enum DownloadFileType {PDF, TIF}

	/// <summary>
	/// Values are explicit from 0 so a stored send type survives reordering.
	/// </summary>
	public enum SendType {Normal = 0, Resend = 1, Forward = 2, ForwardReceive = 3 }

    /// <summary>
    /// No is 0 and Yes is 1 so the values match boolean storage; None is 2 for an unset option.
    /// </summary>
    public enum YesNoOption { Yes = 1, No = 0, None = 2 }
}
