namespace Connectivity.Request.Foundation.Shared
{
    /// <summary> The relationship features a command's grid offers, and the entity classes its links are limited to. </summary>
    public class RelationshipFeatures
    {
        /// <summary> Every file relationship (a new instance each time). </summary>
        public static RelationshipFeatures FILESALL
        {
            get { return new RelationshipFeatures(ERelationshipFeatures.FILESALL); }
        }

        public RelationshipFeatures(ERelationshipFeatures features)
        {
            Features = features;
        }

        public ERelationshipFeatures Features { get; private set; }

        /// <summary> The entity classes whose links are shown; null shows links of every class. </summary>
        public string[] IncludeLinks_ShowOnlyTheseEntityClassIds { get; set; }
    }
}
