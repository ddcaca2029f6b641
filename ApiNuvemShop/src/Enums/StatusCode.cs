/*
 * Named HTTP statuses whose values equal the numeric codes, so an int status casts directly to a
 * member.
 */
namespace ApiNuvemShop.Enums
{
    public enum StatusCode
    {
        Ok = 200,
        Created = 201,
        AlreadyReported = 208,
        UnprocessableEntity = 422,
        BadRequest = 400,
        InternalServerError = 500,
        NotFound = 404
    }
}
