/*
 * Reads and persists queued objects. Typed objects come back by Guid, or as BiomeDictionaries of
 * AbstractObject-derived types, either all of them or those under a parent. Raw QueuedObject lists
 * come back by type, type name, Guid list, parent, type and parent, or type within a GeoBox.
 * Persist writes a single QueuedObject. GetObjectsInSquare returns QueryResults around a position
 * and distance for given object Guid strings; its second form caps rows and sets an out flag for
 * additional results.
 */
using System;
using System.Collections.Generic;
using NorreRex.Objects;

namespace NorreRex.Interfaces
{
    public interface IQueuedObjectDAO
    {
        // All Objects Come From Here
        // DocumentType, DocumentTypeGroup, QuestionType, QuestionTypeGroup, 
        // Question, FormType, Form, Item, Document
        T GetObject<T>(System.Guid _guid);

        BiomeDictionary<U> GetObjects<U>() where U : AbstractObject;
        BiomeDictionary<T> GetObjects<T>(System.Guid _parentGuid) where T : AbstractObject;

        List<QueuedObject> GetQueuedObjects(Type _objectType);

        List<QueuedObject> GetQueuedObjects(string _objectTypeName);

        List<QueuedObject> GetQueuedObjects(List<System.Guid> _guids);

        List<QueuedObject> GetQueuedObjects(System.Guid _parent);

        List<QueuedObject> GetQueuedObjects(Type _objectType, GeoBox _geoBox);

        QueuedObject GetQueuedObject(System.Guid _guid);

        List<QueuedObject> GetQueuedObjects(Type _objectType, System.Guid _parentGuid);

        void Persist(QueuedObject _qo);

        List<QueryResult> GetObjectsInSquare(Position _position, Distance _distance, string[] _internalObjectGuids);

        List<QueryResult> GetObjectsInSquare(Position _center, Distance _distance, string[] _internalObjectGuids, int _maxRows, out bool _additionalResults);

    }

}
