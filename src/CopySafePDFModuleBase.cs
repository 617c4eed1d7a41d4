/*
 * Shared base for this module's controls; it adds nothing to DotNetNuke's PortalModuleBase.
 */
using DotNetNuke.Entities.Modules;

namespace Sysato.Modules.CopySafePDF
{
    public class CopySafePDFModuleBase : PortalModuleBase
    {
    }
}
