/*
 * Remembers the most recently registered LocationData. NothingRegisteredYet starts true and turns
 * false on the first Register call, even when that call passes null.
 */
using Assets.CodeBase.Data.World;

namespace Infrastructure.Location
{
    public class LocationRegister
    {
        public bool NothingRegisteredYet { get; private set; } = true;
        public LocationData LastLocation { get; private set; }

        public void Register(LocationData locationData)
        {
            LastLocation = locationData;

            NothingRegisteredYet = false;
        }
    }
}
