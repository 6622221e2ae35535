/*
 * Lets features be built with or without a name, as plain Systems.
 */
using Entitas;

public class Feature : Systems {
    public Feature(string name) { }
    public Feature() { }
}
