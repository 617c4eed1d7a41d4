/*
 * Empty class; it declares no members, interfaces or behavior of its own.
 */
using DotNetNuke.Entities.Modules.Communications;

namespace Sysato.Modules.CopySafePDF.Components
{
    public class FeatureController
    {
    }

}
