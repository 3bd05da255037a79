/*
 * Starts the request runtime with the command validator handler libraries of three file formats.
 * For each extension it asks the extension handler utility for the validator and checks which of
 * five named providers the validator's GetProviders keeps. Extensions are given in different forms
 * (upper case, a leading dot, lower case), and the provider names differ in case too. A model
 * without a system group makes GetProviders return null rather than an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Internal.ExtensionHandlers;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using Xunit;

namespace DocumentFeatures.Tests
{
    /// <summary>
    /// The request runtime loads the handler libraries; the add and check-in commands ask it for the
    /// command validator of a file's extension, which narrows the offered providers.
    /// </summary>
    public class CommandValidatorTests : IDisposable
    {
        /// <summary>
        /// A minimal provider that carries only a name.
        /// </summary>
        private class Provider : ICommonProvider
        {
            public Provider(string name) { Name = name; }
            public string Name { get; private set; }
        }

        /// <summary>
        /// The mixed case is kept, so each expected name shows exactly which spelling the validator
        /// matched.
        /// </summary>
        private static readonly string[] Names = { "AutoCAD", "MICROSTATION", "Creo", "solidworks", "Navisworks" };

        public CommandValidatorTests()
        {
            // Started for each test instance and stopped in Dispose, so each test gets a fresh
            // runtime loaded with just these three assemblies.
            RequestRuntime.Start(
                typeof(Connectivity.Request.ExtensionHandler.MicroStation.Internal.CommandValidatorExtensionHandler).Assembly,
                typeof(Connectivity.Request.ExtensionHandler.ProE.Internal.CommandValidatorExtensionHandler).Assembly,
                typeof(Connectivity.Request.ExtensionHandler.SolidWorks.Internal.CommandValidatorExtensionHandler).Assembly);
        }

        public void Dispose()
        {
            RequestRuntime.Stop();
        }

        private static DesignFileListModel Model()
        {
            var group = new SystemGroup();
            foreach (string name in Names)
                group.Providers.Add(new Provider(name));
            // A fresh model on each call, so filtering in one lookup cannot touch another.
            return new DesignFileListModel { SystemDefinedGroup = group };
        }

        private static List<string> ProvidersFor(string extension)
        {
            var context = new RequestContext();
            // Each handler is created with a new Guid.
            var handler = new ExtenionHandlerUtil(context).CreateHandler<ICommandValidatorExtensionHandler>(extension, Guid.NewGuid());
            return handler.GetProviders(context, FileClassification.None, Model()).Select(p => p.Name).ToList();
        }

        [Fact]
        public void MicroStationFilesKeepTheMicroStationProvider()
        {
            Assert.Equal(new[] { "MICROSTATION" }, ProvidersFor("DGN"));
        }

        [Fact]
        public void CreoFilesKeepTheCreoProvider()
        {
            Assert.Equal(new[] { "Creo" }, ProvidersFor(".asm"));
        }

        [Fact]
        public void SolidWorksFilesKeepTheSolidWorksProvider()
        {
            Assert.Equal(new[] { "solidworks" }, ProvidersFor("sldprt"));
        }

        [Fact]
        public void AModelWithoutASystemGroupGivesNoProviders()
        {
            var context = new RequestContext();
            var handler = new ExtenionHandlerUtil(context).CreateHandler<ICommandValidatorExtensionHandler>("dgn", Guid.NewGuid());
            // With no SystemDefinedGroup set, the validator is expected to return null.
            Assert.Null(handler.GetProviders(context, FileClassification.None, new DesignFileListModel()));
        }
    }
}
