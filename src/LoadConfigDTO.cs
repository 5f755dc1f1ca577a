/*
 * Token-bearing request, and a response that adds a config string to the shared status fields.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadConfigRequestDTO
{
	public string token;
}

[Serializable]
public class LoadConfigResponseDTO : ResponseDTO
{
	public string config;
}
