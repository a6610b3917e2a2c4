// As a top-level statement, this line is the program's entry point and passes control to
// ServerBootstrap.StartServer.
App.Startup.ServerBootstrap.StartServer();
