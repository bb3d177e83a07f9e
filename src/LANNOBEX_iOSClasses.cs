/// <summary>
/// Shared enums for video zone types, dialog results and top/bottom gravity, plus two event
/// delegate types.
/// </summary>
public enum ADCVideoZoneType 
{ 
	None, 
	Interstitial, 
	V4VC
};
public enum IOSDialogResult
{
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED
};
public  enum iAdGravity 
{
	TOP,
	BOTTOM
}
public delegate void EventHandlerFunction();
public delegate void DataEventHandlerFunction(CEvent e);
