// Stand-in for MvvmCross's static Mvx entry point (MvvmCross 6.x), written from the app's calls.
using MvvmCross.IoC;

namespace MvvmCross
{
    public static class Mvx
    {
        public static IMvxIoCProvider IoCProvider { get; private set; }

        public static IMvxIoCProvider CreateIoCProvider()
        {
            IoCProvider = new MvxIoCProvider();
            IoCProvider.RegisterSingleton<IMvxIoCProvider>(IoCProvider);
            return IoCProvider;
        }
    }
}
