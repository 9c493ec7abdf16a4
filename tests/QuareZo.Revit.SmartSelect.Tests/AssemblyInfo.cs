using Xunit;

// The add-in keeps its session in static state (Core, the pane, the localization), as it does in
// Revit, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
