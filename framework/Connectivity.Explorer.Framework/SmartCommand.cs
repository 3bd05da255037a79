using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// A command that hands the selection, typed, to the ISmartCommandHandler it implements: the
    /// object open in the main view and the selected objects of the handler's type. A command
    /// whose selection holds none of them is disabled.
    /// </summary>
    public abstract class SmartCommand : ExplorerCommand
    {
        public override void OnExecute(ExplorerCommandContext context)
        {
            object[] arguments;
            MethodInfo method = FindHandler("OnExecute", context, out arguments);
            if (method == null)
                return;
            arguments[2] = new SmartCommandContext(context);
            method.Invoke(this, arguments);
        }

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            object[] arguments;
            MethodInfo method = FindHandler("OnUpdate", context, out arguments);
            commandState.Visible = true;
            if (method == null)
            {
                commandState.Enabled = false;
                return;
            }
            commandState.Enabled = true;
            arguments[2] = commandState;
            method.Invoke(this, arguments);
            commandState = (CommandState)arguments[2];
        }

        /// <summary> The handler method whose selection type the context's selection holds, with its navigation and selection arguments. </summary>
        private MethodInfo FindHandler(string name, ExplorerCommandContext context, out object[] arguments)
        {
            arguments = null;
            object navigation = ExplorerApp.Application != null && ExplorerApp.Application.ExplorerForm != null
                ? ExplorerApp.Application.ExplorerForm.CurrentObject : null;
            ArrayList selected = context.CurrentSelectionSet != null ? context.CurrentSelectionSet.Objects : new ArrayList();
            foreach (Type handler in GetType().GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ISmartCommandHandler<,>)))
            {
                Type[] types = handler.GetGenericArguments();
                if (navigation != null && !types[0].IsInstanceOfType(navigation))
                    continue;
                IList selections = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(types[1]));
                foreach (object obj in selected)
                {
                    if (types[1].IsInstanceOfType(obj))
                        selections.Add(obj);
                }
                if (selected.Count > 0 && selections.Count == 0)
                    continue;
                arguments = new object[] { navigation, selections, null };
                InterfaceMapping map = GetType().GetInterfaceMap(handler);
                return map.TargetMethods[Array.FindIndex(map.InterfaceMethods, m => m.Name == name)];
            }
            return null;
        }
    }
}
