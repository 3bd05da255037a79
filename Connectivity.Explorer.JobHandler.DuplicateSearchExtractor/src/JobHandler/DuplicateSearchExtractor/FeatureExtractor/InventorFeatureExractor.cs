/*
 * Opens an Inventor part file through the supplied InventorServer and reads its geometry into a
 * DuplicateFeatures record: internal name, count of visible solid bodies, and, when any exist,
 * area, volume and principal moments of inertia. A document that is not a part yields null. Every
 * open document on the server is closed afterwards without saving, whether extraction succeeds or
 * throws.
 */
using System;
using Inventor;

namespace Connectivity.Explorer.JobHandler.DuplicateSearchExtractor.FeatureExtractor
{
    public class InventorFeatureExractor : IFeatureExtractor
    {
        private readonly string filePath;
        private InventorServer inventorServer;


        public InventorFeatureExractor(InventorServer inventor, string path)
        {
            inventorServer = inventor;
            filePath = path;
        }

        public DuplicateFeatures ExtractorFeatures()
        {
            try
            {
                // A file that opens as some other document type makes the as-cast give null
                // instead of throwing.
                var partDocument = inventorServer.Documents.Open(filePath, true) as PartDocument;

   
                if (partDocument == null)
                {
                    return null;
                }

                var features=new DuplicateFeatures();

                string internalName = partDocument.InternalName;
                features.InternalName = internalName;

                PartComponentDefinition partComponentDefinition =
                    partDocument.ComponentDefinition;
                MassProperties massProperties = partComponentDefinition.MassProperties;

                int bodyCount=0;
                // Only bodies that are both solid and visible are counted; surface or hidden
                // bodies are skipped.
                foreach (SurfaceBody surface in partComponentDefinition.SurfaceBodies)
                {
                    if (surface.IsSolid && surface.Visible)
                    {
                       bodyCount++;
                    } 

                }

                features.BodyCount=bodyCount;

                // With no counted body, mass properties are never read and all five measures are
                // set to zero.
                if (bodyCount!=0)
                {
                    features.Area = massProperties.Area;
                    features.Volume = massProperties.Volume;

                    double prinMoI1;
                    double prinMoI2;
                    double prinMoI3;
                    massProperties.PrincipalMomentsOfInertia(out prinMoI1,out prinMoI2,out prinMoI3);

                    features.PrinMoI1 = prinMoI1;
                    features.PrinMoI2 = prinMoI2;
                    features.PrinMoI3 = prinMoI3;
 
                }
                else
                {
                    features.Area = 0;
                    features.Volume =0;
                    features.PrinMoI1 = 0;
                    features.PrinMoI2 = 0;
                    features.PrinMoI3 = 0;
                }

                return features;
            }
            catch (Exception exception)
            {

                throw exception;
            }
            finally
            {
                  // CloseAll(false) discards changes on every document the server has open, not
                  // just this one.
                  inventorServer.Documents.CloseAll(false);
            }

        }
    }
}
