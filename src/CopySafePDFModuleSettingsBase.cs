/*
 * Shared base for the settings control; it adds no members to ModuleSettingsBase.
 */
using System.Xml.Serialization;
using DotNetNuke.Entities.Modules;

namespace Sysato.Modules.CopySafePDF
{
    public class CopySafePDFModuleSettingsBase : ModuleSettingsBase
    {
    }
}
