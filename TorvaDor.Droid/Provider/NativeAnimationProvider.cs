/*
 * Finds the Android renderer of a Xamarin.Forms element through reflection. The first call looks
 * up the GetRenderer method on the Android Platform type and binds it to a typed delegate kept in
 * a static field, and later calls reuse that delegate.
 */
using TorvaDor.Provider.Core;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using System;
using Android.Views;
using System.Reflection;

namespace BribeNor.Droid.Provider
{
    public class NativeAnimationProvider : INativeAnimationProvider
    {

        public NativeAnimationProvider()
        {
        }

        public void Animate(Xamarin.Forms.View view, string effectName, double duration, double delay)
        {
        }


        private static GetRendererDelegate _getRendererDelegate;

        public static IVisualElementRenderer GetRenderer(BindableObject bindable)
        {
            // A null element returns null before any reflection runs.
            if (bindable == null)
                return null;

            // The lookup is by type and method name, so it depends on both existing in the loaded
            // Xamarin.Forms Android assembly.
            if (_getRendererDelegate == null)
            {
                // EntryRenderer serves only to locate that assembly.
                Assembly assembly = typeof(EntryRenderer).Assembly;
                Type platformType = assembly.GetType("Xamarin.Forms.Platform.Android.Platform");
                MethodInfo getRenderMethodInfo = platformType.GetMethod("GetRenderer");
                _getRendererDelegate = (GetRendererDelegate)
                    getRenderMethodInfo.CreateDelegate(typeof(GetRendererDelegate));
            }

            return _getRendererDelegate(bindable);
        }

        private delegate IVisualElementRenderer GetRendererDelegate(BindableObject bindable);
    }
}
