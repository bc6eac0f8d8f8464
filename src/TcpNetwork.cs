/*
 * Declares an empty TcpNetwork type with no fields or methods.
 */
using UnityEngine;

public class TcpNetwork {
}
