//======================================================================================================================
/// <summary>
/// Editions of an app: per-edition settings are keyed by it.
/// </summary>
public enum MageAppType
{
	Freemium,
	Full,
	Lite
}
