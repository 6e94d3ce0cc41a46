#r "src/bin/Debug/net10.0/BME.dll"
open Microsoft.Research.Filzbach
open Microsoft.Research.Filzbach.Model

let xs = [ 4.8; 5.1; 5.0; 5.3 ]
let model = BME()
model.Initialize(
    (fun () -> ()),
    (fun pars -> for (n, lo, hi, v, _, _, _) in pars do ModelBase.instance.ParameterDefinitions.Add(ParameterDefinition(n, lo, hi, v))),
    (fun () ->
        let mu = ModelBase.instance.ParameterDefinitions[0].Value
        (xs |> List.sumBy (fun x -> -0.5 * (x - mu) ** 2.0), xs.Length))) |> ignore
model.setup_parameters [ ("mu", 0.0, 10.0, 1.0, 0, 0, 0) ]
let samples = model.fit(1000, 5000)
printfn "fitted mean: %.2f" (samples |> Seq.averageBy (fun s -> s[0]))
