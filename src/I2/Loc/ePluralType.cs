/*
 * Plural categories Zero, One, Two, Few, Many and Plural, in that order.
 */
using UnityEngine;


namespace I2.Loc
{
	public enum ePluralType { Zero, One, Two, Few, Many, Plural }
}
