/// <summary>
/// Text shared between screens: UIMessageBox.ShowMessageBox stores the whole info string of the
/// box it shows here.
/// </summary>
public class UIString
{
	public static string _s_cMessage;
}
