/*
 * Holds the four command-line options that the CommandLine library parses: login, password, router
 * endpoint and API URL, each a string that stays null when it is not given.
 */
using CommandLine;

namespace FileTransfer
{
  public class CommandLineOptions
  {
    #region Public Constructors

    public CommandLineOptions()
        : base()
    {
    }

    #endregion Public Constructors

    [Option( "login", DefaultValue = null, HelpText = "User login email" )]
    public string LoginFromRegistry { get; set; }

    [Option( "password", DefaultValue = null, HelpText = "User password" )]
    public string PasswordFromRegistry { get; set; }

    [Option( "routerendpoint", DefaultValue = null )]
    public string RouterEndpoint { get; set; }

    [Option( "apiUrl", DefaultValue = null )]
    public string ApiUrl { get; set; }
  }
}
