/*
 * Declares a parameterless GET /migrateopweb5 request and its response, which carries a message,
 * optionally a login and token, and two more fields no constructor sets.
 */
using ServiceStack;

namespace QuaroNor.Dto {
    [Route("/migrateopweb5", "GET")]
    public class OpWeb5MigrateDto : IReturn<OpWeb5MigrateResponseDto> {
    }

    public class OpWeb5MigrateResponseDto {
        /// <summary>
        /// The message-only form leaves the other four properties null.
        /// </summary>
        public OpWeb5MigrateResponseDto(string message) {
            Message = message;
        }

        public OpWeb5MigrateResponseDto(string adminLogin, string appToken, string message) {
            AdminLogin = adminLogin;
            AppToken = appToken;
            Message = message;
        }

        public string AdminLogin { get; set; }
        public string AppToken { get; set; }
        public string Message { get; set; }
        public string station_Path { get; set; }
        public string connectionString { get; set; }
    }
}
