/*
 * Stores two kinds of data with BinaryFormatter under Application.persistentDataPath:
 * GeneralProperties in one file, playerInfoGeneral.dat, and GameProperties in a numbered file per
 * slot. Loading returns a fresh default object when the file is absent. When the file exists,
 * deserializing raises onLoadingDone with SUCCESS or ERROR and returns the default on failure.
 * Deleting writes a new default object over the slot. The GameProperties members are explicit
 * interface implementations, reachable only through an ISave<GameProperties> reference.
 */
using UnityEngine;

using System;

using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;

using UnityEngine.Serialization;

public class SaveManager : ISave<GameProperties>, ISave<GeneralProperties>
{
    public event LoadingDone onLoadingDone;

    string saveKey = "serializedData";

    void ISave<GeneralProperties>.Delete (int saveNumber)
    {
        GeneralProperties data = new GeneralProperties ();
        Debug.Log ("        generalProperties.musicVolume" + data.musicVolume);
        string key = saveKey + "General" + saveNumber;

        Save (data, saveNumber);
    }

    void ISave<GameProperties>.Delete (int saveNumber)
    {
        Debug.Log ("DELETE");
        string key = saveKey + saveNumber;

        // Delete is an overwrite: the default GameProperties is serialized to the slot's file
        // rather than the file being removed.
        Save (new GameProperties (), saveNumber);
    }

    GameProperties ISave<GameProperties>.Load (int saveNumber)
    {
        GameProperties returnValue = new GameProperties ();
        if (System.IO.File.Exists (Application.persistentDataPath + "/" + "playerInfoGame" + saveNumber + ".dat"))
        {
            //Aqui la deserializacion	
            returnValue = ((ISave<GameProperties>)this).DeserializeProperties (saveNumber);
        }
        return returnValue;
    }

    GameProperties ISave<GameProperties>.DeserializeProperties (int saveNumber)
    {
        FileStream fileToDeserialize = File.Open (Application.persistentDataPath + "/" + "playerInfoGame" + saveNumber + ".dat", FileMode.Open);
        // Set before each formatter is built so that Mono uses its reflection-based serializer.
        System.Environment.SetEnvironmentVariable ("MONO_REFLECTION_SERIALIZER", "yes");
        BinaryFormatter bf = new BinaryFormatter ();
        bf.Binder = new VersionDeserializationBinder ();

        GameProperties returnValue = new GameProperties ();
        try
        {
            // A failed read still closes the stream, and the caller gets the default object
            // created above, with ERROR reported through the event instead of an exception.
            returnValue = bf.Deserialize (fileToDeserialize) as GameProperties;
            fileToDeserialize.Close ();
            TriggerLoadingDoneEvent (LoadMessages.SUCCESS);
        }
        catch
        {
            fileToDeserialize.Close ();
            TriggerLoadingDoneEvent (LoadMessages.ERROR);
        }

        return returnValue;
    }

    public void TriggerLoadingDoneEvent (LoadMessages errorMessage)
    {
        if (onLoadingDone != null)
        {
            onLoadingDone(errorMessage);
        }
    }



    public void Save (GeneralProperties dataToSave, int saveNumber)
    {
        SerializeProperties (dataToSave, saveNumber);
    }

    public void Save (GameProperties dataToSave, int saveNumber)
    {
        SerializeProperties (dataToSave, saveNumber);
    }

    public GeneralProperties Load (int saveNumber)
    {
        GeneralProperties returnValue = new GeneralProperties ();
        if (System.IO.File.Exists (Application.persistentDataPath + "/" + "playerInfoGeneral.dat"))
        {
            //Aqui la deserializacion	
            returnValue = DeserializeProperties (saveNumber);
        }
        return returnValue;
    }

    public void SerializeProperties (GeneralProperties dataToSave, int saveNumber ) 
	{
		// General data uses a single file whatever saveNumber is; File.Create replaces any earlier
		// file before writing starts.
		FileStream fileToSerialize = File.Create (Application.persistentDataPath + "/" + "playerInfoGeneral.dat");
		System.Environment.SetEnvironmentVariable ("MONO_REFLECTION_SERIALIZER", "yes");

		BinaryFormatter bf = new BinaryFormatter ();
		bf.Binder = new VersionDeserializationBinder ();

		try
		{
			bf.Serialize (fileToSerialize, dataToSave);
		}
		finally
		{
			// The finally closes the file, and any serialization exception still reaches the
			// caller.
			fileToSerialize.Close ();
		}
	}

	public void SerializeProperties ( GameProperties dataToSave, int saveNumber ) 
	{
		FileStream fileToSerialize = File.Create (Application.persistentDataPath + "/" + "playerInfoGame" + saveNumber + ".dat");
		System.Environment.SetEnvironmentVariable ("MONO_REFLECTION_SERIALIZER", "yes");

		BinaryFormatter bf = new BinaryFormatter ();
		bf.Binder = new VersionDeserializationBinder ();
		try 
		{
			bf.Serialize (fileToSerialize, dataToSave);
			fileToSerialize.Close ();
			Debug.Log (" Serialization success");
		}
		catch
		{
			fileToSerialize.Close ();
			Debug.Log (" Serialization error");
			// Logs, closes and rethrows, so the caller sees the original exception.
			throw;
		}

	}

    public GeneralProperties DeserializeProperties (int saveNumber ) 
	{
		FileStream fileToDeserialize = File.Open (Application.persistentDataPath + "/" + "playerInfoGeneral.dat", FileMode.Open);
		System.Environment.SetEnvironmentVariable ("MONO_REFLECTION_SERIALIZER", "yes");
		BinaryFormatter bf = new BinaryFormatter ();
		bf.Binder = new VersionDeserializationBinder ();

		GeneralProperties returnValue = new GeneralProperties ();
		try
		{
			returnValue = bf.Deserialize (fileToDeserialize) as GeneralProperties;
			fileToDeserialize.Close ();
			TriggerLoadingDoneEvent( LoadMessages.SUCCESS );

		}
		catch
		{
			fileToDeserialize.Close ();
			TriggerLoadingDoneEvent( LoadMessages.ERROR );
		}

		return returnValue;
	}

    public sealed class VersionDeserializationBinder : SerializationBinder
    {
        public override Type BindToType (string assemblyName, string typeName)
        {
            if (!string.IsNullOrEmpty (assemblyName) && !string.IsNullOrEmpty (typeName))
            {
                Type typeToDeserialize = null;

                // Replaces the recorded assembly with the running one, so saved types resolve by
                // type name even when the saved assembly name or version differs.
                assemblyName = Assembly.GetExecutingAssembly ().FullName;

                // Get the type using the typeName and assemblyName
                typeToDeserialize = Type.GetType (String.Format ("{0}, {1}",
                                     typeName, assemblyName));

                return typeToDeserialize;
            }

            // Returning null here lets the formatter fall back to its own type lookup.
            return null;
        }
    }
}
