/*
 * Imp animation identifiers, implicitly numbered from 0 in listed order.
 */
namespace View.Controllers.Imp
{
  public enum ImpAnimation
  {
    Agree,
    Disagree,
    Confused,
    FastCast,
    GrowUp,
    Handshake,
    Interact,
    Ou,
    Take
  }
}
