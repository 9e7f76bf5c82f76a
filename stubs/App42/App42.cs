// Stand-in for the App42 cloud storage client (the coupon server): a document store in one JSON
// file, path from the APP42_STORE setting. The file is an array of
// {"db": …, "collection": …, "id": …, "doc": {…}}; a search with no match fails, as the
// service's does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using com.shephertz.app42.paas.sdk.csharp.storage;

namespace com.shephertz.app42.paas.sdk.csharp
{
	public interface App42CallBack
	{
		void OnSuccess(object response);
		void OnException(Exception e);
	}

	public class App42NotFoundException : Exception
	{
		public App42NotFoundException(string message) : base(message) {}
	}

	public class ServiceAPI
	{
		/// <summary>
		/// Both keys are ignored here; the real client signs each request with them.
		/// </summary>
		public ServiceAPI(string apiKey, string secretKey) {}
		public StorageService BuildStorageService() { return new StorageService(); }
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.storage
{
	public class Storage
	{
		public class JSONDocument
		{
			internal string id, doc;
			public string GetJsonDoc() { return doc; }
			public string GetDocId() { return id; }
		}
		internal List<JSONDocument> docs = new List<JSONDocument>();
		public IList<JSONDocument> GetJsonDocList() { return docs; }
	}

	public class StorageService
	{
		static string FilePath
		{
			get { return Environment.GetEnvironmentVariable("APP42_STORE") ?? Path.Combine(Path.GetTempPath(), "app42-store.json"); }
		}
		static JsonArray Load()
		{
			string text = File.Exists(FilePath) ? File.ReadAllText(FilePath) : "";
			return string.IsNullOrWhiteSpace(text) ? new JsonArray() : (JsonArray)JsonNode.Parse(text);
		}
		static bool In(JsonNode d, string db, string collection) { return (string)d["db"] == db && (string)d["collection"] == collection; }

		/// <summary>
		/// Answers through the callback before returning and reads a local file, where the SDK
		/// sends a network request and calls back once the service answers.
		/// </summary>
		public void FindDocumentByKeyValue(string db, string collection, string key, string value, App42CallBack callBack)
		{
			Storage found = new Storage();
			foreach(JsonNode d in Load())
				if(In(d, db, collection) && d["doc"][key] != null && d["doc"][key].ToString() == value)
					found.docs.Add(new Storage.JSONDocument { id = (string)d["id"], doc = d["doc"].ToJsonString() });
			if(found.docs.Count == 0) callBack.OnException(new App42NotFoundException("No document found for " + key + " " + value));
			else callBack.OnSuccess(found);
		}

		public void DeleteDocumentById(string db, string collection, string docId, App42CallBack callBack)
		{
			JsonArray all = Load();
			JsonNode d = all.FirstOrDefault(x => In(x, db, collection) && (string)x["id"] == docId);
			if(d == null) { callBack.OnException(new App42NotFoundException("No document " + docId)); return; }
			all.Remove(d);
			File.WriteAllText(FilePath, all.ToJsonString());
			callBack.OnSuccess(docId);
		}
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.email
{
}

namespace com.shephertz.app42.paas.sdk.csharp.user
{
}
