/*
 * Holds retry settings named for checking an SSS result: a count of five and a three-second
 * interval.
 */
using System;

namespace Suica.Model.Constants
{
    public static class WebAccessConstants
    {
        public static readonly Int32 CheckSSSResultRetryCount = 5;
        public static readonly TimeSpan CheckSSSResultRetryTimeSpan = TimeSpan.FromSeconds(3);
    }
}
