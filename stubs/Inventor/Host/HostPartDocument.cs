// Stand-in for the host program itself: a part document (.ipt) open in the plain host (see
// HostDocument.cs), which serves as its own component definition. The stand-in's documents hold no
// geometry, so a part has no surface bodies (and no mass properties to measure); it counts as one
// of each in a BOM, has no model states and is no factory, member or embedded document.
using System.Collections;

namespace Inventor
{
    public partial class HostPartDocument : HostDocument, PartDocument, PartComponentDefinition, BOMQuantity, SurfaceBodies
    {
        public HostPartDocument(HostApplication app, FRMxDocumentFile file)
            : base(app, file)
        {
        }

        PartComponentDefinition PartDocument.ComponentDefinition
        {
            get { return this; }
        }

        public string ModelStateName
        {
            get { return string.Empty; }
        }

        public bool IsEmbeddedDocument
        {
            get { return false; }
        }

        public object EmbeddingDocument
        {
            get { return null; }
        }

        public string AssociativeForeignFilename
        {
            get { return string.Empty; }
        }

        public ObjectTypeEnum Type
        {
            get { return ObjectTypeEnum.kPartComponentDefinitionObject; }
        }

        public object Document
        {
            get { return this; }
        }

        public BOMStructureEnum BOMStructure { get; set; } = BOMStructureEnum.kNormalBOMStructure;

        public BOMQuantity BOMQuantity
        {
            get { return this; }
        }

        public ModelStates ModelStates
        {
            get { return null; }
        }

        public bool IsiPartFactory
        {
            get { return false; }
        }

        public bool IsModelStateFactory
        {
            get { return false; }
        }

        public bool IsModelStateMember
        {
            get { return false; }
        }

        public _Document FactoryDocument
        {
            get { return null; }
        }

        public bool IsiPartMember
        {
            get { return false; }
        }

        public iPartMember iPartMember
        {
            get { return null; }
        }

        public MassProperties MassProperties
        {
            get { return null; }
        }

        public SurfaceBodies SurfaceBodies
        {
            get { return this; }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new object[0].GetEnumerator();
        }

        public double GetEvaluatedBaseQuantity(out BOMQuantityTypeEnum QuantityType)
        {
            QuantityType = BOMQuantityTypeEnum.kCountBOMQuantityType;
            return 1;
        }

        public string BaseUnits
        {
            get { return "Each"; }
        }

        public string UnitQuantity
        {
            get { return "1"; }
        }
    }
}
