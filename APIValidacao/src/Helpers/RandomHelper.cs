/*
 * Shuffles a list in place with Fisher–Yates swaps.
 */
using System;
using System.Collections.Generic;

namespace APIValidacao.Helpers
{
    public static class RandomHelper 
    {
        static Random rng = new Random();

        public static void ListRandom<T>(this IList<T> list)  
        {  
            int count = list.Count;  
            while (count > 1) {  
                count--;  
                // Picks from 0..count inclusive, so an element can stay put; lists under two items
                // are left unchanged. The shared generator is not thread-safe, so concurrent
                // shuffles take turns at it.
                int index;
                lock (rng) {
                    index = rng.Next(count + 1);
                }
                T value = list[index];  
                list[index] = list[count];  
                list[count] = value;  
            }  
        }
    }
}
