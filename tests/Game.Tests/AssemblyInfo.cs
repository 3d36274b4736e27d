using Xunit;

// The engine stand-in is static: tests run one at a time, each from Host.Reset().
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A new start of the game also forgets the window last opened, a static that outlives the scenes.
static class WindowStatics
{
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Init() { UnityEngine.Host.Resetting += () => GameWindowInterface.ChangeLastWindow(GameWindow.None); }
}
