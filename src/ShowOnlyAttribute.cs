/*
 * Marker attribute with no members; Page_Assigner tags its level index field with it.
 */
using UnityEngine;

public class ShowOnlyAttribute : PropertyAttribute { }
