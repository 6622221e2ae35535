namespace Febucci.UI.Core
{
    /// <summary>
    /// Struct used for defining optimized markers used by the Typewriter.
    /// It's faster than class' markers, once it's reusable and doesn't allocate memory.
    /// </summary>
    internal struct EventMarker
    {
        /// <summary>
        /// Index of the character at which the event fires.
        /// </summary>
        public int charIndex;
        public string eventMessage;
        /// <summary>
        /// Marks that the event has already fired, so it does not fire twice.
        /// </summary>
        public bool triggered;
        public int internalOrder;
    }
}
