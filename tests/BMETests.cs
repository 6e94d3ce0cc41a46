using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.Research.Filzbach.Model;
using Xunit;
using Pars = Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, double, double, double, int, int, int>>;

public class BMETests
{
    static readonly FSharpFunc<Unit, Tuple<double, int>> NoLikelihood = FuncConvert.FromFunc(() => Tuple.Create(0.0, 0));

    [Fact]
    public void InitializeKeepsEarlierCallbacksWhenOneIsNull()
    {
        var model = new BME();
        var calls = new List<string>();
        Assert.True(model.Initialize(FuncConvert.FromAction(() => calls.Add("first")), FuncConvert.FromAction<Pars>(p => { }), NoLikelihood));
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
        Assert.Same(list, Assert.Single(handed));
    }
}
