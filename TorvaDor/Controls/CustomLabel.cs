/*
 * Subclasses the Xamarin.Forms Label without adding any members or behavior.
 */
using Xamarin.Forms;
namespace TorvaDor.Controls
{
    public class CustomLabel : Label
    {
        public CustomLabel()
        {
        }
    }
}
