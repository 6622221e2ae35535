/*
 * Hands out the next integer identifier for a given identity.
 */
using Infrastructure.Identifiers;

namespace Assets.CodeBase.Infrastructure.Identifiers
{
  public interface IIdentifierService
  {
    int Next(Identity identity);
  }
}
