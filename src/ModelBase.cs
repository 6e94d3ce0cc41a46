using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;

namespace Microsoft.Research.Filzbach
{
    /// <summary>
    /// Base of a model: subclasses supply its data, parameters and likelihood through the hooks.
    /// </summary>
    public abstract class ModelBase
    {
        // The model in use, for callbacks that have no other way to reach it.
        public static ModelBase instance;

        protected Random random;
        protected FSharpList<Tuple<string, double, double, double, int, int, int>> fpars;
        protected List<Tuple<int, double[]>> data;
        protected List<double[]> xgrid;
        protected double metr_ltotnew;
        protected double metr_number_ok;

        protected ModelBase(Random random)
        {
            this.random = random;
        }

        public List<DataTable> Tables { get; set; }
        public List<ParameterDefinition> ParameterDefinitions { get; set; }

        public abstract void setup_data();
        public abstract void setup_parameters();
        protected abstract void likelihood();
        public abstract List<Tuple<int, double[]>> GetSimX();
        public abstract List<double[]> GetDataT();
    }
}
