using Xunit;

// Doc.Settings is static and Form1 starts a background fitter.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
