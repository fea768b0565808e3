/*
 * Enumerates nine single-letter values in their declared order.
 */
namespace cynoro {
public enum LetterType
{
  G,
  O,
  D,
  F,
  A,
  T,
  H,
  E,
  R
}
}
