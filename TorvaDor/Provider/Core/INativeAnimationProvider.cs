namespace TorvaDor.Provider.Core
{
    /// <summary>
    /// Runs a platform animation, named by effectName, on a Forms view.
    /// </summary>
    public interface INativeAnimationProvider
    {
        void Animate(Xamarin.Forms.View view, string effectName, double duration, double delay);
    }
}
