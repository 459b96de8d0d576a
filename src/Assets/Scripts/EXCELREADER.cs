/*
 * Declares an empty Unity component with no fields, behaviour or callbacks.
 */
using UnityEngine;

public class EXCELREADER : MonoBehaviour {
}
