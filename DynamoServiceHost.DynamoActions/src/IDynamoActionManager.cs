/*
 * Registers actions and calls one by its name with positional parameters, reporting success as a
 * bool.
 */
using DynamoService;

namespace DynamoServiceHost.DynamoActions
{
    public interface IDynamoActionManager
    {
        bool AddDynamoAction(IDynamoAction dynamoAction);

        bool Call(string dynamoActionName, params object[] parameters);
    }
}
