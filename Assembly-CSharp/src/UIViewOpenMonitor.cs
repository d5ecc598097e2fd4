/*
 * An empty class whose only content comes from its Singleton base.
 */
using Common;

public class UIViewOpenMonitor : Singleton<UIViewOpenMonitor>
{


}
