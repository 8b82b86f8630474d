using System;

namespace MeldaBex.Geometry
{
    public static class Constants
    {
        public const double HALF_PI = Math.PI / 2;
    }
}
