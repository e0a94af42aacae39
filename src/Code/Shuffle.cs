/*
 * Shuffles a sequence into a new array with a Fisher-Yates pass driven by one shared Random
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SprintTool.Code
{
    class Shuffle
    {
        static readonly Random Generator = new Random();
        /// <summary>
        /// Shuffle contents of <paramref name="sequence"/>.
        /// </summary>
        /// <remarks>Implementation of the Fisher - Yates shuffle algorithm.</remarks>
        public static IEnumerable<T> ShuffleInternal<T>(IEnumerable<T> sequence, int take)
        {
            T[] sequenceArray = sequence.ToArray();
            // Only indices above take are chosen as currentIndex, though each may swap with any
            // index from 0 up. With take 0, index 0 is reached only through swaps, which still
            // allows every ordering.
            for (int currentIndex = sequenceArray.Length - 1; currentIndex > take; currentIndex--)
            {
                var swapIndex = Generator.Next(0, currentIndex + 1);
                if (swapIndex != currentIndex)
                {
                    var oldValue = sequenceArray[currentIndex];
                    sequenceArray[currentIndex] = sequenceArray[swapIndex];
                    sequenceArray[swapIndex] = oldValue;
                }
            }

            return sequenceArray;
        }

        public static IEnumerable<T> ShuffleInternal<T>(IEnumerable<T> sequence)
        {
            return ShuffleInternal(sequence, 0);
        }
    }
}
