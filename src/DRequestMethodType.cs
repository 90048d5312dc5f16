/*
 * Names the four HTTP request methods, GET through DELETE, numbered 0 to 3.
 */
using UnityEngine;

public enum DRequestMethodType
{
    GET,
    PUT,
    POST,
    DELETE
}
