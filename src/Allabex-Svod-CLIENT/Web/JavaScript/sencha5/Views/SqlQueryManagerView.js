// Заглушка отрисовщика Sencha5 (страницы рисует сервер простым HTML): SqlQueryManagerView.js
