/*
 * Groups debug and release settings; the static Current is shared process-wide and stays null
 * until assigned.
 */
namespace Fenmerio.Configuration
{
    public class Environments
    {
        public static Environment Current { get; set; }
        public Environment Debug { get; set; }
        public Environment Release { get; set; }
    }
}
