//======================================================================================================================
/// <summary>
/// A button that opens a view.
/// </summary>
public class OpenUIView : ButtonWidget
{
}
