// Stand-in for the event type of the iOS plug-in; the scripts call none of its members.
public class CEvent { }
