/*
 * Declares a POST /exceptionreport request with no fields, answered by a response holding only a
 * success flag.
 */
using ServiceStack;

namespace QuaroNor.Dto {
    [Route("/exceptionreport", "POST")]
    public class ExceptionReportDto : IReturn<ExceptionResponseDto> {
    }
    public class ExceptionResponseDto {

        public ExceptionResponseDto(bool success) {
            Success = success;
        }

        public bool Success { get; set; }
    }
}
