/*
 * Sends a config string with a token; the response has just the shared status fields.
 */
using System;
using UnityEngine;

[Serializable]
public class SaveConfigRequestDTO
{
	public string token;
	public string config;
}

[Serializable]
public class SaveConfigResponseDTO : ResponseDTO
{
}
