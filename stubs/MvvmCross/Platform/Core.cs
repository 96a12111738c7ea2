// Stands in for MvvmCross 5's main-thread dispatcher contract (MvvmCross.Platform.Core); the platform implements it.
using System;

namespace MvvmCross.Platform.Core
{
    public interface IMvxMainThreadDispatcher
    {
        bool RequestMainThreadAction(Action action, bool maskExceptions = true);
    }
}
