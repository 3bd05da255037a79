# The example command's script: greets the signed-in user in the diagnostics trace.
$dsDiag.Trace("Hello World from $($vaultContext.Application.Name)")
