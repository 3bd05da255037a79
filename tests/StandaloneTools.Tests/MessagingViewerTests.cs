/*
 * Checks that the viewer's messages model accepts only messages of its own process and arranges
 * them both as a parent/child tree and per thread. The internal model types are built by name
 * through reflection, and ReflectedModel wraps AddMessage and the list properties so the test can
 * call them as ordinary members.
 */
using System;
using System.Collections;
using System.Reflection;
using DataManagement.Common.Messaging;
using Xunit;
using ViewerMessage = DataManagement.Common.Messaging.Viewer.Currency.Message;

namespace StandaloneTools.Tests
{
    // The viewer's models are internal; they are reached by name, as the window reaches them.
    public class MessagingViewerTests
    {
        static readonly Assembly Viewer = typeof(ViewerMessage).Assembly;

        static object Create(string type, params object[] args)
        {
            // Names are relative to the Viewer namespace; NonPublic lets Activator reach internal
            // constructors, and the arguments pick the constructor by their runtime types.
            return Activator.CreateInstance(Viewer.GetType("DataManagement.Common.Messaging.Viewer." + type),
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        }

        [Fact]
        public void TabKeepsItsProcessMessagesAsTreeAndByThread()
        {
            var proc = new ProcessInfo(1, Guid.NewGuid(), "app", "app.exe", "m1", DateTime.UtcNow);
            object model = Create("MessagesDataModel", Create("MessagesDataModelContext", proc, false, null, null));
            var tab = new ReflectedModel(model);
            var thread = new ThreadInfo(5, Guid.NewGuid(), "main");
            var parent = new Message(proc, Guid.NewGuid()) { DisplayMessage = "parent", ThreadInfo = thread, IsBeginMessage = true };
            var child = new Message(proc, Guid.NewGuid()) { DisplayMessage = "child", ParentId = parent.Id, ThreadInfo = thread };
            var other = new Message(new ProcessInfo(2, Guid.NewGuid(), "other", "other.exe", "m1", DateTime.UtcNow), Guid.NewGuid());

            Assert.True(tab.Add(parent));
            Assert.True(tab.Add(child));
            // The end message finds the parent by id and sets its EndTime; it is accepted yet adds
            // no entry, as Messages stays single below.
            Assert.True(tab.Add(new MessageEnd(proc, parent.Id) { EndTime = DateTime.UtcNow }));
            // Rejected because its ProcessInfo differs from the model's process.
            Assert.False(tab.Add(other));

            var top = (ViewerMessage)Assert.Single(tab.List("Messages"));
            Assert.Equal("child", Assert.Single(top.ChildMessages).DisplayMessage);
            Assert.True(top.EndTime.HasValue);
            // The one thread entry holds two thread messages under it.
            Assert.Equal(2, ((ViewerMessage)Assert.Single(tab.List("ThreadMessages"))).ChildThreadMessages.Count);
        }

        class ReflectedModel
        {
            readonly object m_model;
            public ReflectedModel(object model) { m_model = model; }
            /// <summary>
            /// If AddMessage is renamed, GetMethod returns null and Invoke throws
            /// NullReferenceException.
            /// </summary>
            public bool Add(MessageBase message) { return (bool)m_model.GetType().GetMethod("AddMessage").Invoke(m_model, new object[] { message }); }
            public IList List(string name) { return (IList)m_model.GetType().GetProperty(name).GetValue(m_model); }
        }
    }
}
