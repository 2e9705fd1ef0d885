/*
 * Empty subclass of UIElement that adds no members of its own.
 */
using UnityEngine;

public class Mapitem : UIElement {

}
