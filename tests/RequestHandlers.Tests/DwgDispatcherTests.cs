/*
 * Loads the .dwg request library and this test assembly into the request runtime through
 * HandlerStore, then asks ExtenionHandlerUtil for handlers by extension. The two nested classes
 * register for "dwg" under the Inventor and AutoCAD owners and put their own name in every answer,
 * so a test can tell which owner a call reached. Command validation is routed by the
 * classification passed in; publishing is routed by the stored file. Both "DWG" and "dwg" yield a
 * handler.
 */
using System;
using System.Collections.Generic;
using Connectivity.Request.Common.Currency;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Internal.ExtensionHandlers;
using Connectivity.Request.Document.Services;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using Xunit;
using DwgLibrary = Connectivity.Request.ExtensionHandler.Dwg.RequestLibrary;
using WebServicesClass = Autodesk.Connectivity.WebServices.FileClassification;

namespace RequestHandlers.Tests
{
    /// <summary>
    /// The .dwg dispatchers (085), found by extension through the request runtime, handing each
    /// call to the owner's handler by the file's classification. The owners' handlers are the
    /// doubles below, loaded as a request library beside 085.
    /// </summary>
    public class DwgDispatcherTests : HandlerStore
    {
        /// <summary>
        /// One context serves both the handler factory and the calls made through the handlers it
        /// returns.
        /// </summary>
        private readonly RequestContext m_context = new RequestContext();
        private readonly ExtenionHandlerUtil m_handlers;

        public DwgDispatcherTests()
            : base(typeof(DwgLibrary), typeof(DwgDispatcherTests))
        {
            m_handlers = new ExtenionHandlerUtil(m_context);
        }

        [Fact]
        public void Command_validation_goes_to_the_inventor_handler_for_an_inventor_drawing_and_else_to_autocad()
        {
            ICommandValidatorExtensionHandler handler = m_handlers.CreateHandler<ICommandValidatorExtensionHandler>("DWG", Guid.NewGuid());

            // DesignRepresentation reaches the Inventor class, and None reaches the AutoCAD class;
            // each returns a single provider carrying that name.
            Assert.Equal("Inventor", Assert.Single(handler.GetProviders(m_context, WebServicesClass.DesignRepresentation, null)).Name);
            Assert.Equal("AutoCAD", Assert.Single(handler.GetProviders(m_context, WebServicesClass.None, null)).Name);
        }

        [Fact]
        public void Publish_of_an_autocad_drawing_goes_to_the_local_handler()
        {
            // AddFile stores the file with classification None, which is why the publish calls end
            // at the AutoCAD class.
            FileVersion drawing = AddFile(AddFolder("Drawings"), "plan.dwg", "drawing");
            IPublishExtensionHandler handler = m_handlers.CreateHandler<IPublishExtensionHandler>("dwg", Guid.NewGuid());

            // CanPublish throws before the dispatcher has been given the file through
            // GetRestrictions; once that call has run, CanPublish answers from the AutoCAD class,
            // which returns true.
            Assert.Throws<InvalidOperationException>(() => handler.CanPublish(drawing, PublishFormatType.Pdf));
            RestrictionReasonPair restriction = Assert.Single(handler.GetRestrictions(m_context, drawing));

            Assert.Equal("AutoCAD", restriction.Reason);
            Assert.True(handler.CanPublish(drawing, PublishFormatType.Pdf));
        }

        /// <summary>
        /// A minimal provider whose only data is the name that the assertions compare.
        /// </summary>
        private class Provider : ICommonProvider
        {
            public Provider(string name) { Name = name; }
            public string Name { get; private set; }
        }

        /// <summary> The owners' handlers: each names itself in what it gives back. </summary>
        [ExtensionHandler("dwg", FileOwner = FileOwner.Inventor)]
        public class InventorDouble : CommandValidatorExtensionHandler, IPublishExtensionHandler
        {
            /// <summary>
            /// Every method gives back something that identifies this owner (its name, or false
            /// from CanPublish where the AutoCAD class returns true), so assertions can tell the
            /// two classes apart.
            /// </summary>
            public override IList<ICommonProvider> GetProviders(RequestContext rContext, WebServicesClass fileClass, DesignFileListModel model) { return new List<ICommonProvider> { new Provider("Inventor") }; }
            public IEnumerable<RestrictionReasonPair> GetRestrictions(RequestContext rContext, FileVersion fv) { return new[] { new RestrictionReasonPair(fv.Name, "Inventor") }; }
            public bool CanPublish(FileVersion fv, PublishFormatType formatType) { return false; }
            public CreateDwfFileResult PublishToFormat(RequestContext rContext, FileVersion fv, string workingFolder, PublishFormatType formatType, bool supportsRevision, bool includeHidden) { return null; }
        }

        /// <summary>
        /// Same extension as the class above but the AutoCAD owner; the dispatcher selects it for
        /// files classified None.
        /// </summary>
        [ExtensionHandler("dwg", FileOwner = FileOwner.AutoCAD)]
        public class AutoCadDouble : CommandValidatorExtensionHandler, IPublishExtensionHandler
        {
            public override IList<ICommonProvider> GetProviders(RequestContext rContext, WebServicesClass fileClass, DesignFileListModel model) { return new List<ICommonProvider> { new Provider("AutoCAD") }; }
            public IEnumerable<RestrictionReasonPair> GetRestrictions(RequestContext rContext, FileVersion fv) { return new[] { new RestrictionReasonPair(fv.Name, "AutoCAD") }; }
            public bool CanPublish(FileVersion fv, PublishFormatType formatType) { return true; }
            public CreateDwfFileResult PublishToFormat(RequestContext rContext, FileVersion fv, string workingFolder, PublishFormatType formatType, bool supportsRevision, bool includeHidden) { return null; }
        }
    }
}
