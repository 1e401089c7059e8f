// The forms and the test wizard name the repository browser RepositoryBrowser.
global using RepositoryBrowser = svnLib.Repository.Visualisation.RepoBrowser;
