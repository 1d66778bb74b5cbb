/*
 * Extension methods that reorder a list at random. ShuffleOld and Shuffle permute in place with a
 * Fisher–Yates swap working down from the end, drawing from a cryptographic generator and from a
 * shared Random respectively. RandomPermutation instead returns a new list by sorting the elements
 * on random keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Security.Cryptography;

namespace MapRace
{
    public static class RndShuffle
    {
        /// <summary>
        /// Seeded from a new Guid's hash code. Shuffle and RandomPermutation share it, and
        /// RandomPermutation locks it while drawing.
        /// </summary>
        static readonly Random rnd = new Random(Guid.NewGuid().GetHashCode());

        public static void ShuffleOld<T>(this IList<T> list)
        {
            RNGCryptoServiceProvider provider = new RNGCryptoServiceProvider();
            int n = list.Count;
            while (n > 1)
            {
                byte[] box = new byte[4];
                do provider.GetBytes(box);
                while (!(BitConverter.ToUInt32(box, 0) < n * (UInt32.MaxValue / n)));
                int k = (int)(BitConverter.ToUInt32(box, 0) % n);
                n--;
                T value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
            provider.Dispose();
        }

        public static void Shuffle<T>(this IList<T> list)
        {
            int n = list.Count;
            while (n > 1)
            {
                // Next(0, n) yields 0 to n-1, so the swap partner can be any slot not yet
                // shuffled, including the current last one.
                int k = rnd.Next(0, n) % n;
                n--;
                T value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }
        public static List<T> RandomPermutation<T>(this IList<T> sequence)
        {
 
            // The input is only read; the result is a new list.
            T[] array = sequence as T[] ?? sequence.ToArray();
            T[] clone = new T[array.Length];

            int leftbound = 0;
            int rightbound = array.Length;

            for (int i = 0; i < leftbound; i++)
            {
                clone[i] = array[i];
            }
            for (int i = rightbound; i < array.Length; i++)
            {
                clone[i] = array[i];
            }
 
            var items = new List<KeyValuePair<double, T>>(array.Length - leftbound - (array.Length - rightbound));
            lock (rnd)
            {
                for (int i = leftbound; i < rightbound; i++)
                {
                    items.Add(new KeyValuePair<double, T>(rnd.NextDouble(), array[i]));
                }
            }
 
            // Sorting on independent random doubles puts the elements in a random order.
            items.Sort((i, j) => i.Key.CompareTo(j.Key));
            for (int i = leftbound; i < rightbound; i++)
            {
                clone[i] = items[i - leftbound].Value;
            }

            List<T> ret = new List<T>();
            foreach (var c in clone)
            {
                ret.Add(c);
            }

            return ret;
        }
    }
}
