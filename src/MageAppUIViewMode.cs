using System;
//======================================================================================================================
/// <summary>
/// The UI views that are shown; AppState.UIViewMode holds one bit for each open view.
/// </summary>
[Flags]
public enum MageAppUIViewMode
{
	None = 0,
	CrossPromotionView = 1,
	ParentalGateView = 2,
	InAppView = 4,
	BuyFullVersionView = 8,
	ExitView = 16
}
