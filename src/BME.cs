using Microsoft.Research.Filzbach;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;

namespace Microsoft.Research.Filzbach.Model
{
    /// <summary>
    /// Adapter that forwards the engine's data, parameter and likelihood hooks to F# callbacks
    /// supplied through Initialize.
    /// </summary>
    public class BME : ModelBase
    {
        #region Stub 

        //accessible from F#
        FSharpFunc<Unit, Unit> s_setup_data;
        FSharpFunc<FSharpList<Tuple<string, double, double, double, int, int, int>>, Unit> s_setup_parameters;
        FSharpFunc<Unit, Tuple<double, int>> s_likelihood;


        public BME() : base(new Random())
        {

            this.Tables = new List<DataTable>();
            this.ParameterDefinitions = new List<ParameterDefinition>();
            // Each hook resets instance to this object so that code reaching the model through
            // instance sees the BME currently in use.
            instance = this;
        }

        public override void setup_data()
        {
            instance = this;
            // Throws if Initialize has not stored a setup_data callback; the callback takes unit,
            // passed as null.
            s_setup_data.Invoke(null); 
        }

        /// <summary>
        /// A version of setup_parameters that takes in list as input, not reading for a file. Useful for R functions. Needs to be called before fit function.
        /// </summary>
        /// <param name="list">List of parameters saved as tuples.</param>
        public void setup_parameters(FSharpList<Tuple<string, double, double, double, int, int, int>> list)
        {
            instance = this;
            fpars = list;
        }


        public override void setup_parameters()
        {
            instance = this;
            // When no list has been supplied through the list overload, the callback is skipped
            // and parameters are left as they are.
            if (fpars != null)
            {
                s_setup_parameters.Invoke(fpars);
            }
        }

        protected override void likelihood()
        {
            instance = this;
            Tuple<double, int> returnPair = s_likelihood.Invoke(null);
            // Item1 becomes the total log-likelihood and Item2 the count of accepted points; the
            // int converts to double.
            metr_ltotnew = returnPair.Item1;
            metr_number_ok = returnPair.Item2;
        }

        /// <summary>
        /// A convenience function that allows you to modify the simulation data from R. 
        /// </summary>
        /// <param name="n_data">New simulation data.</param>
        public void UpdateData(List<Tuple<int, double[]>> n_data)
        {
            data = n_data;
        }

        public override List<Tuple<int, double[]>> GetSimX()
        {
            return data;
        }


        public void SetX(List<double[]> grid)
        {
            xgrid = grid;
        }

        public override List<double[]> GetDataT()
        {
            return xgrid;
        }

        public bool Initialize(FSharpFunc<Unit, Unit> setup_data, FSharpFunc<FSharpList<Tuple<string, double, double,  double, int, int, int>>, Unit> setup_parameters, FSharpFunc<Unit, Tuple<double, int>> likelihood)
        {
            // The callbacks are stored only if all three are non-null; otherwise the earlier ones
            // are kept and false is returned.
            var setup = setup_data != null && setup_parameters != null && likelihood != null;
            if (setup)
            {
                s_setup_data = setup_data;
                s_setup_parameters = setup_parameters;
                s_likelihood = likelihood;
            }

            return setup;
        }
        #endregion
    }
}
