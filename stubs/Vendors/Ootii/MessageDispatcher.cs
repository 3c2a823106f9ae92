// Stand-in for the messaging library (com.ootii.Messages): the game imports the namespace and calls none of it.
namespace com.ootii.Messages
{
    public static class MessageDispatcher
    {
    }
}
