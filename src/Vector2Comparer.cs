/*
 * Orders positions for sorting: higher y comes first, and within an approximately equal y, smaller
 * x comes first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

class Vector2Comparer : IComparer<Vector2> {

    /// <summary>
    /// sort top to bottom, then left to right
    /// </summary>
    public int Compare(Vector2 a, Vector2 b) {
        if (a.y > b.y && !Mathf.Approximately(a.y, b.y)) {
            return -1;
        }
        if (Mathf.Approximately(a.y, b.y)) {
            if (Mathf.Approximately(a.x, b.x)) {
                return 0;
            }
            if (a.x < b.x) {
                return -1;
            }
        }
        // Any remaining case returns 1, including a.x > b.x on the same row. For example, (1,5)
        // against (2,5) gives -1.
        return 1;
    }
}
