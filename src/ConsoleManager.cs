using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class ConsoleMethods
{
    public string MethodName; //Name of the Method
    public string ClassType;  //Name of the class that has the method
    public List<string> ParamNames = new List<string>(); //Names of all the parameters, in order, that the method has
    public List<string> ParamTypeNames = new List<string>(); //Types of all the parameters in order that the method has
    public ConsoleMethods(Type T, string Name, ParameterInfo[] Params = null)
    {
        // Assembly-qualified so Type.GetType can find it later outside this assembly.
        ClassType = T.AssemblyQualifiedName;
        MethodName = Name;
        // Null Params leaves both lists empty, like a parameterless method.
        for (int i = 0; Params != null && i < Params.Length; i++)
        {
            ParamNames.Add(Params[i].Name);
            ParamTypeNames.Add(Params[i].ParameterType.AssemblyQualifiedName);
        }
    }
    public Type GetClassType()
    {
        return Type.GetType(this.ClassType);
    }
    public Type[] GetParameters()
    {
        List<Type> ReturnVal = new List<Type>();
        for(int i = 0; i < ParamTypeNames.Count; i++)
        {
            // Type.GetType returns null for names it cannot resolve, so entries may be null.
            ReturnVal.Add(Type.GetType(ParamTypeNames[i]));
        }

        return ReturnVal.ToArray();
    }
}
public class ConsoleManager : ScriptableObject
{
    public List<ConsoleMethods> Methods = new List<ConsoleMethods>(); //A list of all the Methods accessible 
    public void AddMethod(ConsoleMethods Method)
    {
        Methods.Add(Method); //Adds a new method to the list
    }

    public List<ConsoleMethods> GetMethods()
    {
        // Returns the stored list itself, not a copy.
        return Methods;
    }

    public void ClearMethods()
    {
        Methods.Clear(); //Clears all the Methods currently contained in this file.
    }
}
