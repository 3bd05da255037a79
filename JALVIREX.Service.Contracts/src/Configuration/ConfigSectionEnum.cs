/*
 * Enumerates configuration sections, numbered from 1, so the default zero names no section.
 */
using Autodesk.Common.Windows;
using System.ServiceModel;

namespace JALVIREX.Service.Contracts.Configuration
{
    public enum ConfigSectionEnum
    {
        General = 1,
        FileReferences,
        FileProperties
    }
}
