/*
 * Keeps one shared Random, made on the first read of Instance, and forwards both Next overloads to
 * it, so callers draw from one sequence instead of each making its own.
 */
using System;

namespace MathTestsLib.Utils
{
    public class RandomHelper
    {
        private Random random;

        private static RandomHelper instance;
        /// <summary>
        /// Singleton of the RandomHelper class.
        /// </summary>
        public static RandomHelper Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new RandomHelper();
                }

                return instance;
            }
        }

        private RandomHelper()
        {
            random = new Random();
        }

        public int Next(int maxValue)
        {
            return random.Next(maxValue);
        }

        public int Next(int minValue, int maxValue)
        {
            // minValue is inclusive and maxValue exclusive, so Next(1, 7) returns 1 through 6.
            return random.Next(minValue, maxValue);
        }
    }
}
