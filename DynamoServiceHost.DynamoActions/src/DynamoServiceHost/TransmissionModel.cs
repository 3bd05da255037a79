using System;
using Autodesk.Revit.DB;

namespace DynamoServiceHost
{
    /// <summary>
    /// The links of a closed model file: read on construction, written back on Dispose when
    /// IsTransmitted has been set.
    /// </summary>
    public class TransmissionModel : IDisposable
    {
        private readonly ModelPath m_modelPath;

        public TransmissionModel(string revitFilePath)
        {
            m_modelPath = ModelPathUtils.ConvertUserVisiblePathToModelPath(revitFilePath);
            RevitTransmissionData = TransmissionData.ReadTransmissionData(m_modelPath);
        }

        public TransmissionData RevitTransmissionData { get; }

        public bool IsTransmitted { get; set; }

        public void Dispose()
        {
            if (IsTransmitted && RevitTransmissionData != null)
            {
                RevitTransmissionData.IsTransmitted = true;
                TransmissionData.WriteTransmissionData(m_modelPath, RevitTransmissionData);
            }
        }
    }
}
