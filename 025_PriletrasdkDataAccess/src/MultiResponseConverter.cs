/*
 * Lets Json.NET read and write MultiResponseModel<> types, which carry both a collection and
 * ResponseModel status fields, by going through a private surrogate holding Collection,
 * ServerCount and a nested ResponseModel. Reading calls TypedSerializer<T> through reflection,
 * with T taken from the model's first generic argument. Writing copies the model into the
 * surrogate and serializes that instead.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Priletra.sdk.DataAccess.Models.Common;
using Priletra.sdk.DataAccess.Models.ResponseModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Priletra.sdk.DataAccess
{
    public class MultiResponseConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // Walks up the base chain comparing generic definitions, so closed
            // MultiResponseModel<T> types and classes derived from them qualify.
            return IsSubclassOfRawGeneric(typeof(MultiResponseModel<>), objectType);
        }
        private class MultiResponseModelSurrogate<T>
        {
            public IEnumerable<T> Collection { get; set; }
            public int? ServerCount { get; set; }
            public ResponseModel ResponseModel { get; set; } = new ResponseModel();
        }
        static bool IsSubclassOfRawGeneric(Type generic, Type toCheck)
        {
            while (toCheck != null && !toCheck.Equals(typeof(object)))
            {
                var cur = toCheck.GetTypeInfo().IsGenericType ? toCheck.GetGenericTypeDefinition() : toCheck;
                if (generic.Equals(cur))
                {
                    return true;
                }
                toCheck = toCheck.GetTypeInfo().BaseType;
            }
            return false;
        }
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var type = typeof(MultiResponseModel<>).MakeGenericType(objectType.GetTypeInfo().GenericTypeArguments.First());
            // TypedSerializer is looked up by name and closed over the first generic argument of
            // objectType, e.g. MultiResponseModel<User> runs TypedSerializer<User>.
            var Ret = GetType().GetRuntimeMethod("TypedSerializer", new Type[] { typeof(JsonReader), typeof(JsonSerializer) })
              .MakeGenericMethod(objectType.GetTypeInfo().GenericTypeArguments.First())
              .Invoke(this, new object[] { reader, serializer });
            return Ret;
        }
        public MultiResponseModel<T> TypedSerializer<T>(JsonReader reader, JsonSerializer serializer)
        {
            var SurrogateDeserialize = serializer.Deserialize<JToken>(reader);
            var instance = SurrogateDeserialize.ToObject<MultiResponseModelSurrogate<T>>();
            var ResponseInstance = SurrogateDeserialize.ToObject<ResponseModel>();
            // A nested ResponseModel object, as WriteJson writes it, fills the surrogate's;
            // top-level status fields replace it only when they map to null or carry an error code
            // other than None.
            if (ResponseInstance == null || ResponseInstance.ErrorCode != ErrorCodes.None)
                instance.ResponseModel = ResponseInstance;
            var Ret = new MultiResponseModel<T>(instance.Collection)
            {
                ServerCount = instance.ServerCount
            };
            // Every property of the chosen status model is copied onto the result, overwriting the
            // same-named ones.
            foreach (var item in instance.ResponseModel.GetType().GetRuntimeProperties())
            {
                var val = item.GetValue(instance.ResponseModel, null);
                item.SetValue(Ret, val, null);
            }
            return Ret;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            ResponseModel mr = (ResponseModel)value;
            // The value is used both as a ResponseModel and as a sequence of items; if enumeration
            // throws, the items gathered so far are kept.
            IEnumerable<object> collection = (IEnumerable<object>)value;
            List<object> NewCollection = new List<object>();

            try
            {
                foreach (var item in collection)
                {
                    NewCollection.Add(item);
                }
            }
            catch (Exception) { }
            var instance = new MultiResponseModelSurrogate<object>() { Collection = NewCollection };
            foreach (var item in mr.GetType().GetRuntimeProperties())
            {
                if (item.Name == "ServerCount")
                {
                    instance.ServerCount = (int?)item.GetValue(mr, null);
                    continue;
                }
                // Only properties declared on ResponseModel or its base types go into the nested
                // model; those declared by derived types, apart from ServerCount, are left out.
                if (!item.DeclaringType.GetTypeInfo().IsAssignableFrom(typeof(ResponseModel).GetTypeInfo()))
                    continue;
                var val = item.GetValue(mr, null);
                item.SetValue(instance.ResponseModel, val, null);
            }
            // The surrogate is not a MultiResponseModel<>, so CanConvert rejects it and this
            // converter is not entered again.
            serializer.Serialize(writer, instance);
        }
    }
}
