using System;

namespace Startron
{
    class ProgramUtil
    {
        /// <summary>
        /// Gets the current time in milliseconds
        /// </summary>
        /// <returns>The current time in milliseconds</returns>
        public static long GetMillis()
        {
            // This uses local time, so clock or daylight-saving changes make it jump.
            return DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
        }

        /// <summary>
        /// Calculates the angle going from <see cref="Constant.NORTH"/> to <see cref="Constant.WEST"/>
        /// </summary>
        /// <param name="adjacent">The amount of pixels in the X direction</param>
        /// <param name="opposite">The amount of pixels in the Y direction</param>
        /// <returns>The angle in degrees</returns>
        public static double ATanFull(double adjacent, double opposite)
        {
            // Atan2 gets adjacent as its first argument, so the angle is measured from the Y axis.
            // Adding 180 gives 0 to 360, e.g. (1, 0) is 270.
            return 180.0d + (Math.Atan2(adjacent, opposite) / Constant.ANGLE_TO_RADIANS);
        }
    }
}
