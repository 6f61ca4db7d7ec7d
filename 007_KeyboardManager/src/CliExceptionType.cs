/*
 * Numbers exception categories 0 through 6, one explicit value per failure kind.
 */
namespace KeyboardManager {
public enum CliExceptionType
{
   NullPointerException = 0,
   ReceiveCommandException = 1,
   TransmitCommandException = 2,
   PortCommunicationException = 3,
   EventHandlerException = 4,
   KeyboardException = 5,
   DatabaseException = 6
}

}
