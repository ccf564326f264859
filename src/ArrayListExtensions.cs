/*
 * Copies an ArrayList into a new generic List, casting each element to T in order.
 */
using System.Collections;
using System.Collections.Generic;

public static class ArrayListExtensions {
	public static List<T> ToList<T>(this ArrayList arrayList) {
		List<T> list = new List<T>(arrayList.Count);
		// An element that is not a T throws during this cast.
		foreach (T instance in arrayList) {
			list.Add(instance);
		}
		return list;
	}
}
