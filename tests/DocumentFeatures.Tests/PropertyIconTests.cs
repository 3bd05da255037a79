/*
 * Checks that the request runtime, started with two property-definition extension assemblies,
 * derives EntityIcon and Thumbnail values from an entity's TypeTag. The constructor starts the
 * runtime and registers four definitions in a shared dictionary, then loads them into the context
 * so the extensions can attach their dependencies. Dispose stops the runtime again; xUnit builds a
 * new instance for each test, so every test gets its own start and stop. Read asks for all four
 * values for one entity and seeds TypeTag through the callback, so the tests vary only the tag and
 * then inspect the icon or thumbnail.
 */
using System.Collections.Generic;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Services;
using Connectivity.Request.Runtime;
using Xunit;
using ProxyFolder = Connectivity.Proxies.Document.DocumentServiceProxy.Folder;

namespace DocumentFeatures.Tests
{
    /// <summary>
    /// The request runtime loads the civil (028) and sheet-set (101) property extensions; a request
    /// that reads EntityIcon and Thumbnail gets their icons from each entity's TypeTag.
    /// </summary>
    public class PropertyIconTests : System.IDisposable
    {
        /// <summary> A data-shortcut object as the requests hand it on. </summary>
        private class Entity : IEntity
        {
            /// <summary>
            /// Every member returns a constant, so each test reads a file-class entity with no link
            /// info, and only the TypeTag passed to Read differs between tests.
            /// </summary>
            public long EntityIterationId { get { return 1; } }
            public long EntityMasterId { get { return 1; } }
            public string EntityName { get { return "Shortcut"; } }
            public bool IsCloaked { get { return false; } }
            public bool Locked { get { return false; } }
            public string EntityClassId { get { return "FILE"; } }
            public string ServerEntityClassId { get { return "FILE"; } }
            public LinkInfo LinkInfo { get { return null; } }
        }

        /// <summary>
        /// 068's folder as an entity of the requests (068 does not mark it one; see the report).
        /// </summary>
        private class FolderEntity : Connectivity.Services.Document.Folder, IEntity
        {
            /// <summary>
            /// The Locked flag of the proxy folder comes from the argument, which is all that
            /// separates the locked and open folders in the sheet-set test.
            /// </summary>
            public FolderEntity(bool locked) : base(new ProxyFolder { Name = "Set", Locked = locked }) { }
        }

        /// <summary>
        /// The same context is used by LoadDefinitions and by every GetPropertyValues call, so the
        /// loaded definitions apply to each Read.
        /// </summary>
        private readonly RequestContext m_context = new RequestContext();
        private readonly PropertyDefinitionDictionary m_propDefs = new PropertyDefinitionDictionary();

        public PropertyIconTests()
        {
            RequestRuntime.Start(
                typeof(Connectivity.Customization.Civil3D.PropertyDefinitionExtension).Assembly,
                typeof(Connectivity.Customization.SheetSet.PropertyDefinitionExtension).Assembly);
            // ClientFileName is registered only so that TheIconsDependOnTheTypeTag can check it
            // depends on EntityIcon.
            foreach (string name in new[] { "EntityIcon", "Thumbnail", "TypeTag", "ClientFileName" })
                m_propDefs.Add(new PropertyDefinition(name));
            // The dependency assertions in TheIconsDependOnTheTypeTag pass only once this call has
            // run against the registered definitions.
            PropertyDefinitionExtensions.LoadDefinitions(m_context, m_propDefs);
        }

        public void Dispose()
        {
            RequestRuntime.Stop();
        }

        private PropertyValues Read(IEntity entity, string typeTag)
        {
            // The list holds just the one entity, and the callback writes the given tag as that
            // entity's TypeTag value before the results are returned.
            return PropertyDefinitionExtensions.GetPropertyValues(m_context, null, new List<IEntity> { entity }, m_propDefs,
                values => values.SetValue(entity, m_propDefs["TypeTag"], typeTag));
        }

        [Fact]
        public void TheIconsDependOnTheTypeTag()
        {
            Assert.Contains(m_propDefs["TypeTag"], m_propDefs["EntityIcon"].Dependencies);
            Assert.Contains(m_propDefs["TypeTag"], m_propDefs["Thumbnail"].Dependencies);
            Assert.Contains(m_propDefs["EntityIcon"], m_propDefs["ClientFileName"].Dependencies);
        }

        [Fact]
        public void ADataShortcutObjectGetsItsCivilIconAndThumbnail()
        {
            var entity = new Entity();
            // The tag has surrounding spaces and is lower case, yet the test expects "Surface
            // (TIN)", so the lookup must trim and ignore case.
            PropertyValues values = Read(entity, " aeccdbsurfacetin ");

            var icon = (ImageInfo)values.GetValue(entity, m_propDefs["EntityIcon"]);
            Assert.Equal("Surface (TIN)", icon.Name);
            Assert.NotNull(icon.Image);
            Assert.NotEmpty((byte[])values.GetValue(entity, m_propDefs["Thumbnail"]));
        }

        [Fact]
        public void AnUnknownTagLeavesTheIconAsItWas()
        {
            var entity = new Entity();
            PropertyValues values = Read(entity, "SOMETHINGELSE");
            // Null means no icon value was set for an unrecognised tag.
            Assert.Null(values.GetValue(entity, m_propDefs["EntityIcon"]));
        }

        [Fact]
        public void ALockedSheetSetFolderGetsTheLockedIcon()
        {
            var locked = new FolderEntity(true);
            var open = new FolderEntity(false);

            // Lower-case and upper-case "sheetset" are both expected to match; only the folder's
            // Locked flag chooses between the two icon names.
            Assert.Equal("Sheet set locked", ((ImageInfo)Read(locked, "sheetset").GetValue(locked, m_propDefs["EntityIcon"])).Name);
            Assert.Equal("Sheet set", ((ImageInfo)Read(open, "SHEETSET").GetValue(open, m_propDefs["EntityIcon"])).Name);
        }
    }
}
