// Stand-in for the host platform's Nop.Web.Framework: the admin model base and the display-name
// attribute, which shows its resource key because no localization service runs here.
using System.ComponentModel;

namespace Nop.Web.Framework.Models
{
    public record BaseNopEntityModel
    {
        public int Id { get; set; }
    }
}

namespace Nop.Web.Framework.Mvc.ModelBinding
{
    public class NopResourceDisplayNameAttribute : DisplayNameAttribute
    {
        public NopResourceDisplayNameAttribute(string resourceKey) : base(resourceKey)
        {
        }
    }
}
