using System;

namespace Start
{
    /// <summary>
    /// Plays the engine's part: builds the project context with BootstrapInstaller and runs frames.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Console.WriteLine("The project context is not in the build yet.");
        }
    }
}
