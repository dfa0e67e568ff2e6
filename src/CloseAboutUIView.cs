//======================================================================================================================
/// <summary>
/// The close button of the About view.
/// </summary>
public class CloseAboutUIView : CloseUIView
{
}
