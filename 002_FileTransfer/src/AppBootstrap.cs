namespace FileTransfer
{
    public static class AppBootstrap
    {
        /// <summary>
        /// This runs once, before the first use of AppBootstrap.
        /// </summary>
        static AppBootstrap()
        {
            InstanceHolder307.Register(InstanceHolder323.GetInstance(), ConfigValues.Get(19768) != 0);
        }
    }
}
