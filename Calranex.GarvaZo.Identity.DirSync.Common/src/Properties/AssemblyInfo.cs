using System.Runtime.CompilerServices;

// The tests read the payload packages and start the test-run request as the service commands do.
[assembly: InternalsVisibleTo("Management.Tests")]
