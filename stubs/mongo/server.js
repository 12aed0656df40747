// Stand-in for a MongoDB server, for the tests and the example: it speaks the MongoDB wire
// protocol (OP_QUERY handshake, OP_MSG commands) on 127.0.0.1 and keeps the collections in memory
// while it runs. BSON is the bson package's work, query filters and aggregation pipelines mingo's.
// Usage: node server.js PORT
"use strict";
const net = require("net");
const { BSON, ObjectId, Long } = require("bson");
const { Query, Aggregator } = require("mingo");

const OP_REPLY = 1, OP_QUERY = 2004, OP_MSG = 2013;
const collections = new Map(); // "db.collection" -> array of documents
let requestId = 0;

function collection(db, name) {
  const ns = `${db}.${name}`;
  if (!collections.has(ns)) collections.set(ns, []);
  return collections.get(ns);
}

function copy(doc) {
  return BSON.deserialize(BSON.serialize(doc));
}

function cursor(db, name, docs) {
  return { cursor: { firstBatch: docs, id: Long.fromNumber(0), ns: `${db}.${name}` }, ok: 1 };
}

function find(db, cmd) {
  const docs = collection(db, cmd.find);
  let result = new Query(cmd.filter || {}).find(docs, cmd.projection);
  if (cmd.sort && Object.keys(cmd.sort).length) result = result.sort(cmd.sort);
  if (cmd.skip) result = result.skip(cmd.skip);
  if (cmd.limit) result = result.limit(Math.abs(cmd.limit));
  return cursor(db, cmd.find, result.all());
}

function aggregate(db, cmd) {
  const docs = collection(db, cmd.aggregate).map(copy);
  return cursor(db, cmd.aggregate, new Aggregator(cmd.pipeline || []).run(docs));
}

function insert(db, cmd) {
  const docs = collection(db, cmd.insert);
  const writeErrors = [];
  let n = 0;
  (cmd.documents || []).forEach((doc, index) => {
    if (doc._id === undefined) doc = { _id: new ObjectId(), ...doc };
    if (docs.some(d => new Query({ _id: doc._id }).test(d)))
      writeErrors.push({ index, code: 11000, errmsg: `E11000 duplicate key error collection: ${db}.${cmd.insert} index: _id_` });
    else { docs.push(doc); n++; }
  });
  return writeErrors.length ? { n, writeErrors, ok: 1 } : { n, ok: 1 };
}

// Every update that the library sends is a whole replacement document (ReplaceOne). As on a
// server, a replacement that carries another _id than the stored one is refused and not written.
function updateCommand(db, cmd) {
  const docs = collection(db, cmd.update);
  const writeErrors = [];
  let n = 0;
  for (const [at, { q, u, multi }] of (cmd.updates || []).entries()) {
    if (multi || Object.keys(u).some(k => k.startsWith("$")))
      return { ok: 0, code: 9, codeName: "FailedToParse", errmsg: "only single replacement updates are served here" };
    const query = new Query(q || {});
    const index = docs.findIndex(d => query.test(d));
    if (index < 0) continue;
    const _id = docs[index]._id;
    if ("_id" in u && !new Query({ _id: u._id }).test(docs[index])) {
      writeErrors.push({ index: at, code: 66, errmsg: "After applying the update, the (immutable) field '_id' was found to have been altered" });
      if (cmd.ordered === false) continue; else break;
    }
    docs[index] = { _id, ...u };
    n++;
  }
  return writeErrors.length ? { n, nModified: n, writeErrors, ok: 1 } : { n, nModified: n, ok: 1 };
}

function deleteCommand(db, cmd) {
  const docs = collection(db, cmd.delete);
  let n = 0;
  for (const { q, limit } of cmd.deletes || []) {
    const query = new Query(q || {});
    const matched = docs.filter(d => query.test(d)).slice(0, limit ? limit : undefined);
    matched.forEach(doc => docs.splice(docs.indexOf(doc), 1));
    n += matched.length;
  }
  return { n, ok: 1 };
}

let connections = 0;
function hello() {
  return {
    ismaster: true, helloOk: true, isWritablePrimary: true,
    maxBsonObjectSize: 16 * 1024 * 1024, maxMessageSizeBytes: 48000000, maxWriteBatchSize: 100000,
    localTime: new Date(), connectionId: ++connections, maxWireVersion: 17, minWireVersion: 0, readOnly: false, ok: 1
  };
}

function run(cmd) {
  const name = Object.keys(cmd)[0];
  const db = cmd.$db || "admin";
  switch (name.toLowerCase()) {
    case "ismaster": case "hello": return hello();
    case "getlasterror": return { n: 0, err: null, ok: 1 };
    case "buildinfo": return { version: "6.0.0", versionArray: [6, 0, 0, 0], ok: 1 };
    case "ping": case "endsessions": case "killcursors": return { ok: 1 };
    case "find": return find(db, cmd);
    case "aggregate": return aggregate(db, cmd);
    case "insert": return insert(db, cmd);
    case "update": return updateCommand(db, cmd);
    case "delete": return deleteCommand(db, cmd);
    case "drop": collections.delete(`${db}.${cmd.drop}`); return { ok: 1 };
    case "dropdatabase":
      [...collections.keys()].filter(ns => ns.startsWith(db + ".")).forEach(ns => collections.delete(ns));
      return { ok: 1 };
    default: return { ok: 0, code: 59, codeName: "CommandNotFound", errmsg: `no such command: '${name}'` };
  }
}

function execute(cmd) {
  try {
    return run(cmd);
  } catch (e) {
    return { ok: 0, code: 2, codeName: "BadValue", errmsg: String(e && e.message || e) };
  }
}

function header(length, responseTo, opCode) {
  const buffer = Buffer.alloc(16);
  buffer.writeInt32LE(length, 0);
  buffer.writeInt32LE(++requestId, 4);
  buffer.writeInt32LE(responseTo, 8);
  buffer.writeInt32LE(opCode, 12);
  return buffer;
}

function readDocument(buffer, offset) {
  const size = buffer.readInt32LE(offset);
  return [BSON.deserialize(buffer.subarray(offset, offset + size)), offset + size];
}

function cstringEnd(buffer, offset) {
  return buffer.indexOf(0, offset);
}

function onQuery(message, id) {
  const end = cstringEnd(message, 20);
  let [query] = readDocument(message, end + 9);
  if (query.$query) query = query.$query;
  const body = Buffer.from(BSON.serialize(execute(query)));
  const reply = Buffer.alloc(20);
  reply.writeInt32LE(1, 16); // flags 0, cursor id 0, starting from 0, one document
  return Buffer.concat([header(16 + 20 + body.length, id, OP_REPLY), reply, body]);
}

function onMsg(message, id) {
  const flags = message.readUInt32LE(16);
  const end = message.length - (flags & 1 ? 4 : 0);
  let offset = 20, body = null;
  const sequences = {};
  while (offset < end) {
    const kind = message[offset++];
    if (kind === 0) {
      [body, offset] = readDocument(message, offset);
    } else {
      const sectionEnd = offset + message.readInt32LE(offset);
      const nameEnd = cstringEnd(message, offset + 4);
      const name = message.toString("utf8", offset + 4, nameEnd);
      const docs = [];
      for (let p = nameEnd + 1; p < sectionEnd;) {
        let doc;
        [doc, p] = readDocument(message, p);
        docs.push(doc);
      }
      sequences[name] = docs;
      offset = sectionEnd;
    }
  }
  const result = execute({ ...body, ...sequences });
  if (flags & 2) return null; // moreToCome: the client wants no answer
  const payload = Buffer.from(BSON.serialize(result));
  const prefix = Buffer.alloc(5); // flag bits 0, then a kind-0 section
  return Buffer.concat([header(16 + 5 + payload.length, id, OP_MSG), prefix, payload]);
}

const server = net.createServer(socket => {
  let pending = Buffer.alloc(0);
  socket.on("data", chunk => {
    pending = Buffer.concat([pending, chunk]);
    while (pending.length >= 4 && pending.length >= pending.readInt32LE(0)) {
      const length = pending.readInt32LE(0);
      const message = pending.subarray(0, length);
      pending = pending.subarray(length);
      const id = message.readInt32LE(4), opCode = message.readInt32LE(12);
      const reply = opCode === OP_QUERY ? onQuery(message, id) : opCode === OP_MSG ? onMsg(message, id) : null;
      if (reply) socket.write(reply);
    }
  });
  socket.on("error", () => socket.destroy());
});

const port = Number(process.argv[2] || 27017);
server.listen(port, "127.0.0.1", () => console.log(`mongo stand-in listening on 127.0.0.1:${port}`));
