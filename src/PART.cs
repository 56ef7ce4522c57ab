/*
 * Declares PART, whose three values default to ints 0, 1 and 2 in order.
 */
using UnityEngine;

public enum PART { UPPER, LOWER, HAND };
