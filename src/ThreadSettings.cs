/*
 * One shared static flag, set true before the worker threads start and cleared to stop them.
 */
namespace BravoZo
{
    static class ThreadSettings
    {
        public static bool ThreadActive;
    }
}
