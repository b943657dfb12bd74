/// <summary>
/// LanguageManager.GetString uses each value's number as the column index into its rows.
/// </summary>
public enum StringKeys {
	Quit,
	FailTitle,
	FailBody,
	WinTitle,
	WinBody,
	CompletedTitle,
	CompletedBody
}
