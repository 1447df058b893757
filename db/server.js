// Serves DynamoDB for the game on 127.0.0.1: dynalite (a DynamoDB implementation, in memory), with the tables of
// schema.json created and their seed rows put. Port: the first argument, else DYNAMODB_PORT, else 8000.
const dynalite = require('dynalite');
const schema = require('./schema.json');

const port = Number(process.argv[2] || process.env.DYNAMODB_PORT || 8000);
const server = dynalite({ createTableMs: 0, deleteTableMs: 0, updateTableMs: 0 });

async function call(target, body) {
  const response = await fetch(`http://127.0.0.1:${port}/`, {
    method: 'POST',
    headers: {
      'Content-Type': 'application/x-amz-json-1.0',
      'X-Amz-Target': `DynamoDB_20120810.${target}`,
      'X-Amz-Date': '20200101T000000Z',
      Authorization: 'AWS4-HMAC-SHA256 Credential=local/20200101/us-east-1/dynamodb/aws4_request, SignedHeaders=host;x-amz-date, Signature=0',
    },
    body: JSON.stringify(body),
  });
  if (!response.ok) throw new Error(`${target}: ${await response.text()}`);
}

server.listen(port, '127.0.0.1', async () => {
  for (const table of schema.tables) {
    await call('CreateTable', {
      TableName: table.name,
      KeySchema: [{ AttributeName: table.hashKey, KeyType: 'HASH' }],
      AttributeDefinitions: [{ AttributeName: table.hashKey, AttributeType: 'S' }],
      ProvisionedThroughput: { ReadCapacityUnits: 5, WriteCapacityUnits: 5 },
    });
    for (const item of table.seed || []) await call('PutItem', { TableName: table.name, Item: item });
  }
  console.log(`DynamoDB ready at http://127.0.0.1:${port}`);
});
