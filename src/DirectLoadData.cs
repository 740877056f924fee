/*
 * Reads a whole file's bytes synchronously inside Init, so Update has nothing left to do and
 * always returns true.
 */
using System;
using System.IO;

public class DirectLoadData : RawDataLoadRequest
{
	public override void Init(string id, string path)
	{
		base.Init(id, path);
		try
		{
			this.data = File.ReadAllBytes(path);
		}
		catch (Exception ex)
		{
			this.data = null;
			this.error = ex.Message;
		}
	}

	public override bool Update()
	{
		return true;
	}

	public override bool IsError(out string message)
	{
		message = this.error;
		// A failed read swaps the "NONE" sentinel for the exception message, and GetBytes then
		// returns null.
		return this.error != "NONE";
	}

	public override byte[] GetBytes()
	{
		return this.data;
	}

	private byte[] data;

	private string error = "NONE";
}
