/*
 * An ordered list of Parameter objects that models fill in a set order and read back by name or
 * position. NFree counts those without DontFit, and ResetErrors sets every ErrorRaw to NaN.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace lanleRa.Model
{
    public class ParameterSet
    {
        List<Parameter> Param = new List<Parameter> ();
        public bool Valid;

        Parameter GetParameter(string name)
        {
            // Returns the first parameter with that name, or null if there is none.
            return Param.Find (x => x.Name == name);
        }

        public List<Parameter> List { get { return Param; } }

        public void ResetErrors()
        {
            foreach (Parameter p in Param)
            {
                p.ErrorRaw = double.NaN;
            }
        }

        public int NFree { get { return Param.Count(p => !p.DontFit); } }

        public int Count { get { return Param.Count; } }
        public void Add(Parameter p) { Param.Add(p); }
        public Parameter this [string name] { get { return GetParameter(name); } }
        public Parameter this[int n] { get  { return Param[n]; } }
    }


}
