/// <summary>
/// Explicit codes 0 to 8: NULL is 0, the LOGIN codes take 1 to 5, DEVICE_DISCONNECT is 6, and the
/// RESOURCE codes are 7 and 8.
/// </summary>
public enum FlyScreenExceptionType
{
    NULL = 0,
    FLY_SCREEN_LOGIN_FAIL = 1,
    FLY_SCREEN_LOGIN_PASSWORD_ERROR = 2,
    FLY_SCREEN_LOGIN_DEVICE_CONNECTED = 3,
    FLY_SCREEN_LOGIN_METHOD_NOTSUPPORTED = 4,
    FLY_SCREEN_LOGIN_VERSION_NOTMATCHED = 5,
    FLY_SCREEN_DEVICE_DISCONNECT = 6,
    FLY_SCREEN_RESOURCE_FAIL = 7,
    FLY_SCREEN_RESOURCE_FAIL_NOTLOGIN = 8,
}
