/*
 * A named action declares its arguments as a name-to-type map and runs against a context keyed by
 * those names, returning whether it succeeded.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.ApplicationServices;

namespace DynamoServiceHost.DynamoActions
{
    public interface IDynamoAction
    {
        string GetDynamoActionName();

        Dictionary<string, System.Type> GetActionArgumentMetaData();

        bool Execute(Dictionary<string, object> actionContext);
    }
}
