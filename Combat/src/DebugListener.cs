/*
 * Declares an empty persistent singleton component with no members of its own.
 */
using Ocean.Proto;
using Channel = Ocean.Proto.Channel;


public class DebugListener : SingletonPersistentBehaviour<DebugListener>
{

}
