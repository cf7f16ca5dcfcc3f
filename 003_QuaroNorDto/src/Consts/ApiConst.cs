/*
 * Fixed service endpoints: a release API base URL and a router endpoint list, each with a
 * debug-mode alternative. Both ForDebugOrRelease properties return the release constants, ApiUrl
 * and RouterEndpoint, in every build.
 */
namespace QuaroNor.Dto.Consts
{
    public static class ApiConst
    {
        public const string ApiUrl = "https://api.service.example/api/";
        public const string ApiUrlForDebugMode = "http://localhost:55810/api/";
        public const string RouterEndpoint = "tcp://srv.service.example:80;tcp://srv.service.example:8383;tcp://srv.service.example:443";
        public const string RouterEndpointForDebugMode = "tcp://127.0.0.1:5678";

        public static string ApiUrlForDebugOrRelease
        {
            get
            {
                return ApiUrl;
            }
        }

        public static string RouterEndpointForDebugOrRelease
        {
            get
            {
                return RouterEndpoint;
            }
        }
    }
}
