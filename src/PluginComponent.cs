/*
 * Holds process-wide mutable static state: a component type that starts as null, and a dictionary
 * mapping names to types.
 */
using System;
using System.Collections.Generic;

namespace MyApp.FacturesCompra.StdGridPlugin
{
    public static class PluginComponent
    {
        public static Type ComponentType { get; set; } = null;
        public static Dictionary<string, Type> Dicc { get; set; }=new ();
    }
}
