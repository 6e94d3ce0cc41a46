using System;
using System.Collections.Generic;
using System.Linq;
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

        /// <summary>
        /// Metropolis sampler: returns the parameters' values at each of the steps after burnin.
        /// </summary>
        public List<double[]> fit(int burnin, int samples)
        {
            setup_data();
            setup_parameters();
            likelihood();
            var current = metr_ltotnew;
            var result = new List<double[]>();
            for (int step = 0; step < burnin + samples; step++)
            {
                var p = ParameterDefinitions[random.Next(ParameterDefinitions.Count)];
                var old = p.Value;
                var next = old + (2 * random.NextDouble() - 1) * (p.Upper - p.Lower) / 20;
                if (next >= p.Lower && next <= p.Upper)
                {
                    p.Value = next;
                    likelihood();
                    if (Math.Log(random.NextDouble()) < metr_ltotnew - current)
                        current = metr_ltotnew;
                    else
                        p.Value = old;
                }
                if (step >= burnin)
                    result.Add(ParameterDefinitions.Select(d => d.Value).ToArray());
            }
            return result;
        }
    }
}
