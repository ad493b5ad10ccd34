/*
 * Picks a uniformly random element, since Random.Range's integer max is exclusive. An empty array
 * or sequence throws, and the sequence overload enumerates its input twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class RandomExtensions {
	public static T Rnd<T>(this T[] items) {
		return items[UnityEngine.Random.Range(0, items.Length)];
	}

	public static T Rnd<T>(this IEnumerable<T> items) {
		return items.ToList()[UnityEngine.Random.Range(0, items.Count())];
	}
}
