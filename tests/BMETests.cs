/*
 * Unit tests for the BME model, which gets its data, parameter and likelihood hooks as F#
 * functions through Initialize. Two tests check how Initialize and setup_parameters pass callbacks
 * and parameter lists on. The third runs a full Metropolis fit on three data points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.Research.Filzbach;
using Microsoft.Research.Filzbach.Model;
using Xunit;
using Pars = Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, double, double, double, int, int, int>>;

public class BMETests
{
    /// <summary>
    /// Constant likelihood of 0 over 0 points, for tests that never sample.
    /// </summary>
    static readonly FSharpFunc<Unit, Tuple<double, int>> NoLikelihood = FuncConvert.FromFunc(() => Tuple.Create(0.0, 0));

    [Fact]
    public void InitializeKeepsEarlierCallbacksWhenOneIsNull()
    {
        var model = new BME();
        var calls = new List<string>();
        Assert.True(model.Initialize(FuncConvert.FromAction(() => calls.Add("first")), FuncConvert.FromAction<Pars>(p => { }), NoLikelihood));
        // A null parameter callback makes Initialize return false, and the test expects setup_data
        // to still call the first data callback.
        Assert.False(model.Initialize(FuncConvert.FromAction(() => calls.Add("second")), null, NoLikelihood));
        model.setup_data();
        Assert.Equal(new[] { "first" }, calls);
    }

    [Fact]
    public void SetupParametersHandsOnOnlyAGivenList()
    {
        var model = new BME();
        var handed = new List<Pars>();
        model.Initialize(FuncConvert.FromAction(() => { }), FuncConvert.FromAction<Pars>(handed.Add), NoLikelihood);
        model.setup_parameters();
        Assert.Empty(handed);
        var list = ListModule.OfSeq(new[] { Tuple.Create("mu", 0.0, 10.0, 1.0, 0, 0, 0) });
        model.setup_parameters(list);
        model.setup_parameters();
        // Exactly one hand-off is expected, and it must be the same list object.
        Assert.Same(list, Assert.Single(handed));
    }

    [Fact]
    public void FitSamplesNearTheMeanOfTheData()
    {
        var model = new BME();
        model.Initialize(FuncConvert.FromAction(() => { }),
            FuncConvert.FromAction<Pars>(list => { foreach (var t in list) ModelBase.instance.ParameterDefinitions.Add(new ParameterDefinition(t.Item1, t.Item2, t.Item3, t.Item4)); }),
            FuncConvert.FromFunc(() =>
            {
                var mu = ModelBase.instance.ParameterDefinitions[0].Value;
                var xs = ModelBase.instance.GetSimX()[0].Item2;
                // At mu = 3.0, the mean of the data, this gives -2 × (0.04 + 0 + 0.04) = -0.16,
                // its peak.
                return Tuple.Create(xs.Sum(x => -(x - mu) * (x - mu) * 2), xs.Length);
            }));
        model.UpdateData(new List<Tuple<int, double[]>> { Tuple.Create(0, new[] { 2.8, 3.0, 3.2 }) });
        model.setup_parameters(ListModule.OfSeq(new[] { Tuple.Create("mu", -10.0, 10.0, 0.0, 0, 0, 0) }));
        // With bounds -10 to 10, fit proposes steps of at most ±1 around mu.
        var samples = model.fit(1000, 4000);
        Assert.Equal(4000, samples.Count);
        Assert.InRange(samples.Average(s => s[0]), 2.8, 3.2);
    }
}
