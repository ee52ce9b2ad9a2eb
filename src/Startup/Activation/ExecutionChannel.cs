using System;

namespace DordeNia.Startup.Activation
{
    public abstract class ExecutionChannel : IDisposable
    {
        protected abstract void ReleaseChannel();

        public void Dispose()
        {
            this.ReleaseChannel();
        }
    }
}
